using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.SearchingOpponent
{
    /// <summary>
    /// The waiting screen leaves for the battle once a match is found, or for the main or splash
    /// screen on an error.
    /// </summary>
    public interface ISearchingOpponentView : BaseViewContract
    {
        void GoToBattleScreen();

        void GoToMainScreen();

        void GoToSplashScreen();
    }
}
