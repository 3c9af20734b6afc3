using Assets.Scripts.Domain.Model;
using Assets.Scripts.Ui.Models;
using Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Widgets
{
	/// <summary>
	/// The card laid over the picked deck or collection card: its info button opens the unit's
	/// stats, and for a collection card its use button starts the swap into the deck.
	/// </summary>
	public class SelectorCardView : BaseCardView
	{
		private const string HandTutorialPrefab = "UI/Views/Tutorial/HandTutorial";

		public Button InfoButton;
		public Button UseButton;
		public GameObject TutorialHandHolder;

		private GameObject _tutorialHand;

		public override void Awake()
		{
			InfoButton.onClick.AddListener(OnInfoClicked);
			UseButton.onClick.AddListener(OnActionReplaceConfirmed);
			_soundManager = ApplicationContext.Get().GetApplicationComponent().GetSoundFxManager();
			InfoButton.onClick.AddListener(OnCommonButtonPressed);
			UseButton.onClick.AddListener(OnCommonButtonPressed);
		}

		private void OnCommonButtonPressed()
		{
			_soundManager.Play(Sound.SoundsId.UiPressButton);
		}

		private void OnInfoClicked()
		{
			CardSelectionView.OpenStatScreen(Code, IsInDeck);
		}

		/// <summary>
		/// IsInDeck must be set first: a deck card is already in the deck, so it gets no use button.
		/// </summary>
		public override void ReplaceModel(CardModel cardModel, UnitDefinition unitDefinition, IPlayer player, bool isLocked)
		{
			base.ReplaceModel(cardModel, unitDefinition, player, isLocked);
			UseButton.gameObject.SetActive(!IsInDeck);
		}

		/// <summary>
		/// Stops a running focus animation, so the next one starts from the card's rest pose.
		/// </summary>
		public override void SetFocus(bool enable)
		{
			SetFocus();
		}

		/// <summary>
		/// The hand is created the first time it is shown and reused after that.
		/// </summary>
		public void ShowTutorialHand()
		{
			if (_tutorialHand == null)
			{
				_tutorialHand = Instantiate(Resources.Load<GameObject>(HandTutorialPrefab));
				_tutorialHand.transform.SetParent(TutorialHandHolder.transform, false);
			}

			TutorialHandHolder.SetActive(true);
		}

		public void HideTutorialHand()
		{
			TutorialHandHolder.SetActive(false);
		}
	}
}
