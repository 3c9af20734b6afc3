/*
 * Fills the versus screen before a match and then starts the heroes' entry animation. It sets
 * player and opponent names, Elo ratings when matchmaking produced a result, and the two hero
 * models. ScreenLoaded is the entry point and runs these steps in that order, so the animation
 * starts only after the names, ratings and heroes are set.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;

namespace Ui.Screens.Versus
{
    public class VersusPresenter : BasePresenter<IVersusView>
    {
        public const string HeroHector = "Hector";
        
        public const string HeroBonzo = "Bonzo";

        private const string TrainerBotName = "George";

        private readonly IFindOpponentRepository _findOpponentRepository;
        private readonly IUserRepository _userRepository;

        public VersusPresenter(IFindOpponentRepository findOpponentRepository, IUserRepository userRepository)
        {
            _findOpponentRepository = findOpponentRepository;
            _userRepository = userRepository;
        }
        
        public void ScreenLoaded()
        {
            MatchmakingResult matchmakingResult = _findOpponentRepository.GetMatchmakingResult();
            
            SetMatchmakingResult(matchmakingResult);
            
            SetPlayersHeroes();

            GetView().ShowHeroesAnimationIn();
        }

        private void SetMatchmakingResult(MatchmakingResult matchmakingResult)
        {
            // With no matchmaking result, the local user's name is shown against the fixed trainer
            // bot name, and the rating containers are hidden because there are no ratings to show.
            if (matchmakingResult == null)
            {
                User user = _userRepository.Get();
                SetVersusNames(user.Username, TrainerBotName);
                GetView().HideRating();
            }
            else
            {
                // Otherwise both names and both Elo ratings come from the matchmaking result.
                SetVersusNames(matchmakingResult.MatchmakingPlayer.Username, matchmakingResult.MatchmakingOpponent.Username);
                SetVersusEloRatings(matchmakingResult.MatchmakingPlayer.EloRating, matchmakingResult.MatchmakingOpponent.EloRating);
            }
        }

        private void SetVersusNames(string playerUserName, string opponentUsername)
        {
            GetView().SetPlayerUsername(playerUserName);
            GetView().SetOpponentUsername(opponentUsername);
        }

        private void SetVersusEloRatings(int playerEloRating, int opponentEloRating)
        {
            GetView().SetPlayerEloRating(playerEloRating);
            GetView().SetOpponentEloRating(opponentEloRating);
        }
        
        private void SetPlayersHeroes()
        {
            // Heroes are fixed constants: the player gets HeroHector and the opponent HeroBonzo,
            // whatever the matchmaking result.
            GetView().SetPlayerHero(HeroHector);
            GetView().SetOpponentHero(HeroBonzo);
        }
    }
}
