using Assets.Scripts.Ui.Base;
using UnityEngine;

namespace Injection.Module
{
    /// <summary>
    /// Hands out the scene's canvas and UI manager.
    /// </summary>
    public class UiModule
    {
        public Canvas ProvideCanvas(ApplicationContext applicationContext)
        {
            return applicationContext.Canvas;
        }

        public IUIManager ProvideUiManager(ApplicationContext applicationContext)
        {
            return applicationContext.UIManager;
        }
    }
}
