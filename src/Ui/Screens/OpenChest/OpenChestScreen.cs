/*
 * Unity view for the chest-opening dialog, which builds its presenter from the application
 * components in Awake and wires both buttons to presenter actions plus a click sound. Rewards
 * arrive as a coins card in holder slot 0 and one card per unit reward in the following slots.
 * Each card object is appended to _cardsParentsToShow in that order, so the presenter's card index
 * matches the slot. Cards start hidden, and AnimateRewardCard reveals them one at a time, flying
 * each in from CardPathOrigin. The title is localized with a key chosen by chest type, and the
 * animator, particles and sounds follow the idle, touch and open stages.
 */
using DG.Tweening;
using System.Collections.Generic;
using Garvotor.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Domain.Model.Chest;
using UnityEngine.Events;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Sound;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Localization;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using Assets.Scripts.Ui.Widgets;
using Domain.Service;
using Ui.Widgets;

namespace Ui.Screens.OpenChest
{
	public class OpenChestScreen : BaseUIScreen<IOpenChestView>, IOpenChestView, IDataSettableUIScreen<ChestInfo>
	{
	    private const string IdleAnimName = "Idle";
		private const string OpenAnimName = "Open";
		private const string TouchAnimName = "Touch";

		public Button CloseButton;
		public Transform[] RewardHolders;
		public RewardCardView CardPrefab;
		public Sprite CoinsImage;
		public Animator ChestAnimator;
		public Button OpenButton;
		public ParticleSystem ChestOpenFx;
		public ParticleSystem ChestOpenedFx;

		public Transform CardPathOrigin;
		public Text Title;

		/// <summary>
		/// Maps each chest type to the box_type value of the title template; every tutorial chest
		/// shares the crown key. A type missing here makes SetChestType throw KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<ChestType,string> ChestTypesToKeys = new Dictionary<ChestType, string>
		{
			{ChestType.Crown, "crown"},
			{ChestType.Tutorial_1, "crown"},
			{ChestType.Tutorial_2, "crown"},
			{ChestType.Tutorial_3, "crown"},
			{ChestType.Tutorial_4, "crown"},
			{ChestType.Tutorial_5, "crown"},
			{ChestType.Small, "ebony"},
			{ChestType.Medium, "marble"},
			{ChestType.Large, "aureus"}
		};

		private OpenChestPresenter _presenter;
		/// <summary>
		/// Card objects in slot order; AnimateRewardCard and HideCards index into this list.
		/// </summary>
		private readonly List<GameObject> _cardsParentsToShow = new List<GameObject>();
		private ISoundManager _soundFxManager;

		private void Awake()
		{
			var appComponents = ApplicationContext.Get().GetApplicationComponent();
			var userRepository = appComponents.GetUserRepository();
			var chestBoardRepository = appComponents.GetChestBoardRepository();
			var tutorialManager = appComponents.GetTutorialManager();
			var amplitudeEventLogger = appComponents.GetAmplitudeEventLogger();
			var itemGranterService = appComponents.GetItemGranterService();
			_soundFxManager = appComponents.GetSoundFxManager();

			_presenter = new OpenChestPresenter(amplitudeEventLogger, userRepository, chestBoardRepository, tutorialManager, itemGranterService);
			_presenter.AttachView(this);

			// Each button gets two listeners: the presenter action first, then the shared click
			// sound.
			CloseButton.onClick.AddListener(_presenter.CloseButtonClicked);
			OpenButton.onClick.AddListener(_presenter.OpenChestButtonClicked);
			CloseButton.onClick.AddListener(OnCommonButtonPressed);
			OpenButton.onClick.AddListener(OnCommonButtonPressed);
			// Both effects are stopped here so they play only once PlayChestOpenAnimation starts
			// them.
			ChestOpenFx.Stop();
			ChestOpenedFx.Stop();

            // The waiting loop replaces the menu song until the chest opens, when
            // PlayChestOpenAnimation stops it.
            _soundFxManager.Play(SoundsId.OpenChestWait);
            _soundFxManager.StopBySoundId(SoundsId.MenuSong);
        }

		public void OpenChestBought(ChestType chestType, ChestReward chestReward)
		{
			_presenter.OpenChest(chestType, chestReward);
		}

		public void SetData(ChestInfo data)
		{
			_presenter.OpenChest(data);
		}

        private void OnCommonButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiAccept);
        }

        public void SetChestType(ChestType chestType)
        {
            var replaceableParameters = new Dictionary<string, object>();
            replaceableParameters["box_type"] = ChestTypesToKeys[chestType];
            LocalizationHelper.RefreshTemplateLabel(Title.GetComponent<LabelLocalization>(), replaceableParameters);
            Title.gameObject.SetActive(true);
        }

        public void SetRewardCoinsData(int coins)
        {
            var rewardCardView = GetRewardCardView(CoinsImage, coins);
            // The coins card always takes slot 0, and the presenter calls this before
            // SetRewardCardsData, so the coins card is also first in _cardsParentsToShow.
            AddRewardCard(rewardCardView, 0);
        }

        public void PlayChestIdleAnimation()
        {
            PlayChestAnimation(IdleAnimName);
        }

        public void ShowTutorialFinishedPopup()
        {
            UiManager.ShowScreenOnTop("TutorialEndPopup");
        }

        public void SetRewardCardsData(ChestReward data)
        {
            // Hides every holder from slot 1 on, and the unit cards then reactivate the slots they
            // use. With 5 holders and 2 unit rewards, slots 1 to 4 are hidden and slots 1 and 2
            // come back.
            HideCardHolders(1);
            CreateUnitRewardCards(data.UnitRewards, 1);
        }
        
        public void PlayChestEjectCardAnimation()
        {
            PlayChestAnimation(TouchAnimName);
            _soundFxManager.Play(SoundsId.OpenChestCardAppears);
        }

        /// <summary>
        /// cardIndex must be below the number of cards added; index 0 is the coins card.
        /// </summary>
        public void AnimateRewardCard(int cardIndex)
        {
            GameObject cardToShow = _cardsParentsToShow[cardIndex];

            var cardAnimation = DOTween.Sequence();
            var cardToShowTransform = cardToShow.GetComponent<RectTransform>();
            // The origin's world position expressed in the card's own local space, used as the
            // start point of the fly-in.
            var originInHolderCoordinates = cardToShowTransform.InverseTransformPoint(CardPathOrigin.transform.position);

            // From() tweens run from the given values back to the card's laid-out position and
            // scale. X moves over half a second, while Y and the scale from zero take one second,
            // and all three start together.
            cardAnimation.Append(cardToShowTransform.DOAnchorPosX(originInHolderCoordinates.x, 0.5f).From()
                .SetRelative(false)).SetEase(Ease.Linear);
            cardAnimation.Insert(0f, cardToShowTransform.DOAnchorPosY(originInHolderCoordinates.y, 1f).From()
                .SetRelative(false)).SetEase(Ease.InOutQuad);
            cardAnimation.Insert(0f, cardToShowTransform.DOScale(0f, 1f).From().SetRelative(false)
                .SetEase(Ease.OutBack));

            cardToShow.SetActive(true);
        }

        public void HideCards()
        {
            // Hides only the card objects; their holders stay active.
            for (int i = 0; i < _cardsParentsToShow.Count; i++)
            {
                _cardsParentsToShow[i].SetActive(false);
            }
        }

        public void PlayChestOpenAnimation()
        {
            PlayChestAnimation(OpenAnimName);
            // Hiding the open button keeps the claim from being triggered again.
            OpenButton.gameObject.SetActive(false);
            
            ChestOpenFx.Play();
            ChestOpenedFx.Play();

            _soundFxManager.StopBySoundId(SoundsId.OpenChestWait);
            _soundFxManager.Play(SoundsId.OpenChestAction);
        }

		public void CloseDialog()
		{
            // Restores the top bar, dock and main screen before closing this screen by name.
            UiManager.ShowTopBar();
            UiManager.ShowDock();
            UiManager.ShowScreen("MainScreen");
            UiManager.GetDock().ShowMainScreen();
            UiManager.CloseScreen("OpenChestScreen");
        }

		private void HideCardHolders(int coinCardCount)
		{
			// Starts after the coin slots, so the coins holder keeps its state.
			for (int i = coinCardCount; i < RewardHolders.Length; i++)
			{
				RewardHolders[i].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Unit reward i goes to slot i + coinCardCount, so unitRewards.Count must not exceed
		/// RewardHolders.Length - coinCardCount or the holder lookup throws.
		/// </summary>
		private void CreateUnitRewardCards(List<UnitReward> unitRewards, int coinCardCount)
		{
			for (int i = 0; i < unitRewards.Count; i++)
			{
				UnitReward unitReward = unitRewards[i];

				RewardCardView rewardCardView = GetCardWithUnitRewardData(unitReward);
				AddRewardCard(rewardCardView, i + coinCardCount);
			}
		}

		private RewardCardView GetCardWithUnitRewardData(UnitReward unitRewardData)
		{
			// The definition code picks the card sprite, the reward quantity becomes the copies
			// count and the rarity comes from the definition.
			string unitDefinitionCode = unitRewardData.unitDefinition.Code;
			RewardCardView cardView = GetRewardCardView(CardViewUtils.GetCardSpriteByModelCode(unitDefinitionCode), unitRewardData.quantity);
			cardView.SetRarity(unitRewardData.unitDefinition.Rarity);
			return cardView;
		}

		private RewardCardView GetRewardCardView(Sprite portrait, int copies)
		{
			// A new copy of the prefab for each card; AddRewardCard places it in its holder.
			RewardCardView cardView = Instantiate(CardPrefab);
			cardView.SetPortrait(portrait);
			cardView.SetCopiesCount(copies);
			return cardView;
		}

		private void AddRewardCard(RewardCardView card, int slotIndex)
		{
			Transform cardHolder = RewardHolders[slotIndex];
			cardHolder.gameObject.SetActive(true);
			// worldPositionStays is false, so the card keeps its local layout values relative to
			// the holder instead of its world position.
			card.transform.SetParent(cardHolder, false);
			_cardsParentsToShow.Add(card.gameObject);
		}

		private void PlayChestAnimation(string animationName)
		{
			ChestAnimator.Play(animationName);
		}
	}
}
