/*
 * Pre-battle versus screen showing both players' usernames, Elo ratings and heroes, with a heroes
 * intro animation and a way to hide ratings.
 */
using Assets.Scripts.Ui.Base;

namespace Ui.Screens.Versus
{
    public interface IVersusView : BaseViewContract
    {
        void SetPlayerUsername(string username);

        void SetOpponentUsername(string username);

        void SetPlayerEloRating(int eloRating);

        void SetOpponentEloRating(int eloRating);

        void ShowHeroesAnimationIn();

        void SetPlayerHero(string playerHero);

        void SetOpponentHero(string opponentHero);

        void HideRating();
    }
}
