/*
 * Wraps one instantiated screen prefab together with the tag it is registered under in UIManager.
 * CreateWithGameObject loads the prefab from UI/Screens by name and uses that same name as the
 * tag, and Dispose destroys the instance.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Ui.Base {
    public class UIScreen : IDisposable {
        private const string ScreensPath = "UI/Screens/";
        private readonly GameObject _gameObject;
        private UIManager _uiManager;
        private string _tag;

        private UIScreen(GameObject instance, string name)
        {
            _gameObject = instance;
            Tag = name;
        }

        public String Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public static UIScreen CreateWithGameObject(string name) {
            var go = UnityEngine.Object.Instantiate(Resources.Load(ScreensPath + name, typeof(GameObject))) as GameObject;
            return new UIScreen(go, name);
        }

        public void Dispose()
        {
            // Unity's Destroy takes effect at the end of the frame, not immediately.
            UnityEngine.Object.Destroy(_gameObject);
        }

        public GameObject GetLoadedGameObject()
        {
            return _gameObject;
        }
    }
}
