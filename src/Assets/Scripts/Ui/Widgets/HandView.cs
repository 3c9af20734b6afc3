using System.Collections.Generic;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Ui.Screens.CardSelection;
using Domain.Model;
using UnityEngine;

namespace Assets.Scripts.Ui.Widgets
{
	/// <summary>
	/// The deck row of the deck screen: one card view per deck card, created on the first load and
	/// refilled on later ones.
	/// </summary>
	public class HandView : MonoBehaviour
	{
		public CardSelectionView CardSelectionView;

		private const string PathCardViewPrefab = "UI/Views/Cards/CardDeckItem";

		private readonly List<CardView> _cards = new List<CardView>();

		/// <summary>
		/// Each deck card's definition is read from the player's collection, which holds every deck
		/// unit.
		/// </summary>
		public void LoadHand(List<CardModel> cardModels, IPlayerUnitCollection unitCollection, IPlayer player)
		{
			for (int i = 0; i < cardModels.Count; i++)
			{
				if (i == _cards.Count)
				{
					var cardContainer = (GameObject)Instantiate(Resources.Load(PathCardViewPrefab));
					cardContainer.transform.SetParent(transform, false);
					var cardView = cardContainer.GetComponent<CardView>();
					cardView.IsInDeck = true;
					cardView.CardSelectionView = CardSelectionView;
					_cards.Add(cardView);
				}

				CardModel model = cardModels[i];
				_cards[i].ReplaceModel(model, unitCollection.GetUnitCollection().GetUnit(model.Code).UnitDefinition, player, false);
			}
		}

		public List<CardView> GetCardViews()
		{
			return _cards;
		}

		public void ClearDeckSelection()
		{
			foreach (var card in _cards)
			{
				card.SetFocus(false);
				card.SetVisibilityActionRemove(false);
			}
		}

		/// <summary>
		/// Every deck card shakes and shows its replace button, so the player can pick the one to
		/// swap out; ClearDeckSelection stops this.
		/// </summary>
		public void FocusAllDeckCards()
		{
			foreach (var card in _cards)
			{
				card.SetVisibilityActionRemove(true);
				card.AnimateSelection();
			}
		}

		/// <summary>
		/// Moves the hand holder onto the deck card with that code and highlights both; an unknown
		/// code does nothing.
		/// </summary>
		public void ShowTutorialHand(string unitCode, Transform holder, UIHighlightView highlightView)
		{
			CardView card = _cards.Find(x => x.Code == unitCode);
			if (card == null)
			{
				return;
			}

			card.ShowTutorialHand(holder);
			highlightView.SetUIElements(holder.gameObject, card.gameObject).HighlightElements();
		}
	}
}
