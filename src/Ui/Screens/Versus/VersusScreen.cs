/*
 * Unity view for the versus screen. Start builds a VersusPresenter from the find-opponent and user
 * repositories and calls ScreenLoaded. The presenter then drives the setters here: it fills names
 * and ratings or hides the ratings, loads each hero model into its holder and plays the heroes'
 * entry animation.
 */
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Screens.Base;
using Injection.Components;
using Ui.Screens.Versus;
using Ui.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Ui.Screens.Versus
{
    public class VersusScreen : BaseUIScreen<IVersusView>, IVersusView
    {
        private const string VersusAnimationName = "Versus";
        private const string HeroesAnimationInName = "CharactersEntry";

        public Text PlayerUsernameText;
        public Text OpponentUsernameText;
        public Text PlayerEloRatingText;
        public Text OpponentEloRatingText;
        public GameObject PlayerRatingContainer;
        public GameObject OpponentRatingContainer;
        public GameObject HeroesHolder;
        public Transform PlayerModelHolder;
        public Transform OpponentModelHolder;
        private VersusPresenter _versusPresenter;
        /// <summary>
        /// Two separate loaders, so the player's and the opponent's models each have their own
        /// loader and holder.
        /// </summary>
        private readonly ModelLoader _playerModelLoader = new HeroModelLoader();
        private readonly ModelLoader _opponentModelLoader = new HeroModelLoader();

        public void Start()
        {
            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            IFindOpponentRepository findOpponentRepository = applicationComponent.GetFindOpponentRepository();
            IUserRepository userRepository = applicationComponent.GetUserRepository();
            
            _versusPresenter = new VersusPresenter(findOpponentRepository, userRepository);
            _versusPresenter.AttachView(this);
            _versusPresenter.ScreenLoaded();
        }
        
        public void SetPlayerUsername(string username)
        {
            PlayerUsernameText.text = username;
        }

        public void SetOpponentUsername(string username)
        {
            OpponentUsernameText.text = username;
        }

        public void SetPlayerEloRating(int eloRating)
        {
            PlayerEloRatingText.text = eloRating.ToString();
        }

        public void SetOpponentEloRating(int eloRating)
        {
            OpponentEloRatingText.text = eloRating.ToString();
        }
        
        public void ShowHeroesAnimationIn()
        {
            Animator animator = HeroesHolder.GetComponent<Animator>();
            // If the holder has no Animator, the entry animation is skipped silently.
            if(animator == null)
            {
                return;
            }

            animator.Play(HeroesAnimationInName);
        }

        public void SetPlayerHero(string playerHero)
        {
            _playerModelLoader.LoadModel(playerHero, PlayerModelHolder);
            // Plays the versus clip on the model just loaded into the player's holder.
            _playerModelLoader.PlayAnimation(VersusAnimationName);
        }

        public void SetOpponentHero(string opponentHero)
        {
            _opponentModelLoader.LoadModel(opponentHero, OpponentModelHolder);
            _opponentModelLoader.PlayAnimation(VersusAnimationName);
        }

        public void HideRating()
        {
            // Hides both rating containers; in this case the Elo texts are never set.
            PlayerRatingContainer.SetActive(false);
            OpponentRatingContainer.SetActive(false);
        }        
    }    
}
