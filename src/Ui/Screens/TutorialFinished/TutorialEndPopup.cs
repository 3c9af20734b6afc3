/*
 * Popup shown at the end of the tutorial that displays the step count and closes on request. On
 * Start it builds a TutorialEndPresenter around the tutorial manager, attaches itself and lets the
 * presenter fill the step text. Only then does it hook the close button, whose click goes through
 * the presenter back to CloseDialog.
 */
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Injection.Components;
using UnityEngine.UI;
using Garvotor.Tutorial;

namespace Ui.Screens.TutorialFinished
{
    public class TutorialEndPopup : BaseUIScreen<ITutorialEndView>, ITutorialEndView
    {
        public Button CloseButton;
        public Text TutorialStepsText;
        
        private TutorialEndPresenter _presenter;

        private void Start()
        {
            base.Start();
            
            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            _presenter = new TutorialEndPresenter(applicationComponent.GetTutorialManager());
            _presenter.AttachView(this);
            _presenter.OnViewStarted();
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
        }
        
        public void CloseDialog()
        {
            CloseUI();
        }

        public void ShowTutorialSteps(int steps)
        {
            // The same number fills both sides, so 8 steps reads "8/8".
            TutorialStepsText.text = string.Format("{0}/{0}", steps);
        }

        private void OnCloseButtonClicked()
        {
            _presenter.CloseButtonClicked();
        }
    }
}
