/*
 * Presenter for the main screen. Once a view is attached, it sends that view to the policy and
 * service screen if the tutorial manager asks for it.
 */
using Assets.Scripts.Ui.Base;
using Garvotor.Tutorial;

namespace Assets.Scripts.Ui.Screens.Main
{
    public class MainScreenPresenter : BasePresenter<IMainView>, IMainActions
    {
        private readonly ITutorialManager _tutorialManager;
        
        public MainScreenPresenter(ITutorialManager tutorialManager)
        {
            _tutorialManager = tutorialManager;
        }

        /// <summary>
        /// The base attach comes first so that Initialize can reach the view.
        /// </summary>
        public void AttachView(IMainView mainView)
        {
            base.AttachView(mainView);
            Initialize();
        }

        private void Initialize()
        {
            if (_tutorialManager.ShowPolicyAndServiceScreen())
            {
                GetView().GoToPolicyAndServiceScreen();
            }
        }
    }
}
