/*
 * Builds a hint panel on each call: it loads the generic tutorial prefab from Resources,
 * instantiates it under parent with its local layout kept, and returns its BillboardHint
 * component.
 */
using UnityEngine;

namespace Assets.Scripts.Ui.Widgets.Tutorial
{
    public class BillboardHintFactory
    {
        private const string GenericTutorialPrefab = "UI/Views/Tutorial/GenericTutorial";

        public BillboardHint create(Transform parent)
        {
            var prefab = Resources.Load<GameObject>(GenericTutorialPrefab);
            var gameObject = Object.Instantiate<GameObject>(prefab);
            gameObject.transform.SetParent(parent, false);
            return gameObject.GetComponent<BillboardHint>();
        }
    }
}
