/*
 * Match result screen: shows a win, loss or draw, player and opponent names, heroes, ratings and
 * rating differences, crowns and result hints, then returns to the main screen.
 */
using Assets.Scripts.Ui.Base;

namespace Ui.Screens.MatchOver
{
    public interface IMatchOverView : BaseViewContract
    {
        void MakeTransitionToMainScreen();
        void ShowWin();
        void SetPlayerNames(string playerName, string opponentName);
        /// <summary>
        /// Rating differences arrive as preformatted strings while ratings are ints, so the caller
        /// handles sign and formatting.
        /// </summary>
        void SetPlayerRatingDifferences(string playerRatingDifference, string opponentRatingDifference);
        void SetPlayerRatings(int playerRating, int opponentRating);
        void HidePlayerRatings();
        void SetPlayerHero(string heroName, bool hasWon);
        void SetOpponentHero(string heroName, bool hasWon);
        void ShowPlayerRatingDifference(bool show);
        void ShowOpponentRatingDifference(bool show);
        void ShowLose();
        void ShowDraw();
        void SetNewCrownsWon(bool showNewChestAvailableWhenFull);
        void ShowWinForRealHint();
        void ShowDefeatHint();
        void ShowWinTutorialCrownHint();
    }
}
