using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.Splash
{
    /// <summary>
    /// What the splash presenter asks of its view: the two splashes, the next screen, and the
    /// start-up error pop-ups.
    /// </summary>
    public interface ISplashScreen : BaseViewContract
    {
        void ShowGarvotorSplash();

        void ShowApplicationSplash();

        void GoToBattleScreen();

        void GoToMainScreen();

        void ShowErrorPopUp();

        /// <summary>
        /// Shown when the server rejects the client version; its accept opens the store.
        /// </summary>
        void ShowForceUpdatePopUp();
    }
}
