/*
 * Presenter for the tutorial-end popup. When the view starts, it passes the tutorial manager's
 * step count to the view, and a close click simply tells the view to close.
 */
using Assets.Scripts.Ui.Base;
using Garvotor.Tutorial;

namespace Ui.Screens.TutorialFinished
{
    public class TutorialEndPresenter : BasePresenter<ITutorialEndView>
    {
        private readonly ITutorialManager _tutorialManager;
        
        public TutorialEndPresenter(ITutorialManager tutorialManager)
        {
            _tutorialManager = tutorialManager;
        }
        
        public void OnViewStarted()
        {
            GetView().ShowTutorialSteps(_tutorialManager.GetTutorialSteps());
        }

        public void CloseButtonClicked()
        {
            GetView().CloseDialog();
        }
    }
}
