/*
 * One side of the match over screen, used for either the player or the opponent. It holds the
 * name, rating and rating-difference texts, a medals holder and a loaded hero model.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Ui.Screens.Base;
using Injection.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Ui.Screens.MatchOver
{
    public class PlayerMatchOverView : MonoBehaviour
    {
        private const string WinAnimationName = "Win";
        private const string LoseAnimationName = "Lose";

        public Text Name;
        public Text Rating;
        public Text RatingDifference;
        public Transform HeroHolder;
        public Transform RatingDifferenceContainer;
        public GameObject MedalsHolder;
        private readonly Ui.Utils.ModelLoader _modelLoader = new Ui.Utils.HeroModelLoader();

        public void SetName(string playerName)
        {
            Name.text = playerName;
        }

        public void SetRating(int rating)
        {
            Rating.text = rating.ToString();
        }

        public void SetRatingDifference(string ratingDifference)
        {
            RatingDifference.text = ratingDifference;
        }

        /// <summary>
        /// Loads the named hero model into HeroHolder and plays "Win" if hasWon, otherwise "Lose".
        /// </summary>
        public void SetHero(string hero, bool hasWon)
        {
            _modelLoader.LoadModel(hero, HeroHolder);
            _modelLoader.PlayAnimation(hasWon ? WinAnimationName : LoseAnimationName);
        }

        public void ShowRatingDifference(bool show)
        {
            RatingDifferenceContainer.gameObject.SetActive(show);
        }
        /// <summary>
        /// The rating is hidden by deactivating MedalsHolder, not the Rating text itself.
        /// </summary>
        public void ShowRating(bool show)
        {
            MedalsHolder.SetActive(show);
        }
    }
}
