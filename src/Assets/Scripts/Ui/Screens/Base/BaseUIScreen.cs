/*
 * Base for screen components. On Start each one gets the UI manager from the application context
 * and builds a UiResolution that turns request errors into popups, so GetUiResolution returns null
 * until Start has run. CloseUI closes by prefab name, which is the class name by default and must
 * match the tag the screen was shown with.
 */
using Assets.Scripts.Ui.Base;
using Ui.Base;
using UnityEngine;
using Utils.Subscriber;

namespace Assets.Scripts.Ui.Screens.Base {
    public abstract class BaseUIScreen<ViewContract> : MonoBehaviour where ViewContract : BaseViewContract {
        protected IUIManager UiManager;
        private UiResolution<ViewContract> _uiResolution;

        public void Start() {
            UiManager = ApplicationContext.Get().GetApplicationComponent().GetUIManager();
            _uiResolution = new UiResolution<ViewContract>(this, UiManager);
        }

        public virtual string GetScreenPrefabName() {
            return GetType().Name;
        }

        protected void CloseUI()
        {
            UiManager.CloseScreen(GetScreenPrefabName());
        }

        public IRxHttpResolution GetUiResolution()
        {
            return _uiResolution;
        }
    }
}
