using Injection.Components;
using Garvotor.Tutorial;
using Sound;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using UnityEngine;
using UnityEngine.UI;
using Utils.Subscriber;

namespace Assets.Scripts.Ui.Screens.Main
{
    public class MainScreen : BaseUIScreen<IMainView>, IMainView, IMainActions, BaseViewContract
    {
        public Button DebugButton;
        public Image CrownProgressImage;

        private MainScreenPresenter _mainScreenPresenter;

        private ISoundManager _musicManager;

        void Start()
        {
            base.Start();
            
            IApplicationComponent component = ApplicationContext.Get().GetApplicationComponent();
            var tutorialManager = component.GetTutorialManager();
            _mainScreenPresenter = new MainScreenPresenter(tutorialManager);
            _mainScreenPresenter.AttachView(this);
            
            _musicManager = component.GetMusicManager();
            _musicManager.StopBySoundId(SoundsId.GameplaySong);
            _musicManager.Play(SoundsId.MenuSong, SoundActions.IgnoreIfPlaying);

            SetDebugMode();
        }
        
        public void GoToPolicyAndServiceScreen()
        {
            NextScreen("PolicyAndServicePopup");
        }

        private void SetDebugMode()
        {
            #if DEBUG_MODE || UNITY_EDITOR
                DebugButton.gameObject.SetActive(true);
            #endif
        }

        private void ShowDebugScreen()
        {
            NextScreen("DebugScreen");
        }

        private void OnDestroy()
        {
            _mainScreenPresenter.DetachView();
        }

        private void NextScreen(string nextScreen)
        {
            UiManager.ShowScreen(nextScreen);
            UiManager.HideDock();
            UiManager.HideTopBar();
            CloseUI();
        }
    }
}
