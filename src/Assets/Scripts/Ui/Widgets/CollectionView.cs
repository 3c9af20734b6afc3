/*
 * Builds the card collection on screen. For each model, LoadCollection instantiates a card prefab
 * under the given parent and binds it to that model and its unit definition. It then gives each
 * card the shared CardSelectionView and appends the cards to the stored list. Each call adds to
 * the list instead of replacing it, so ClearSelection and GetCardViews see every card loaded so
 * far.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Ui.Screens.CardSelection;
using DG.Tweening;
using Domain.Model;
using UnityEngine;

namespace Assets.Scripts.Ui.Widgets
{
	public class CollectionView : MonoBehaviour
	{
		public CardSelectionView CardSelectionView;

		private List<CardView> _cards;

		private const string PathCardViewPrefab = "UI/Views/Cards/CardDeckItem";

		public void LoadCollection( List<CardModel> cardModels, Transform parent,
			IUnitDefinitionRepository unitRepository, IPlayer player, bool isLocked )
		{
			var cards = new List<CardView>();

			CreateCollection( cardModels, cards, parent );

			LoadModels( cardModels, cards, unitRepository, player, isLocked );

			AddCallbacks( cards );

			AddCardsToCollection( cards );
		}

		private void AddCardsToCollection( List<CardView> newCards )
		{
			if ( _cards == null )
			{
				_cards = new List<CardView>();
			}

			foreach ( var view in newCards )
			{
				_cards.Add( view );
			}
		}

		private void CreateCollection( List<CardModel> cardModels, List<CardView> cards, Transform parent )
		{
			GameObject cardContainer = null;
			CardView cardView;
			for ( int i = 0, total = cardModels.Count; i < total; i++ )
			{
				// The prefab is loaded from Resources again on every pass of the loop.
				cardContainer = (GameObject)Instantiate( Resources.Load( PathCardViewPrefab ) );
				cardContainer.transform.SetParent( parent, false );
				cardView = cardContainer.GetComponent<CardView>();
				// Marks these as collection cards, so their clicks go to CollectionCardSelected.
				cardView.IsInDeck = false;
				cards.Add( cardView );
			}
		}

		private void LoadModels( List<CardModel> cardModels, List<CardView> cards,
			IUnitDefinitionRepository unitRepository, IPlayer player, bool isLocked )
		{
			for ( int i = 0, total = cards.Count; i < total; i++ )
			{
				if ( i < cardModels.Count )
				{
					cards[ i ].ReplaceModel( cardModels[ i ],
						unitRepository.GetUnitDefinition( cardModels[ i ].Code ), player, isLocked );
				}
				else
				{
					cards[ i ].gameObject.SetActive( false );
				}
			}
		}

		private void AddCallbacks( List<CardView> cards )
		{
			foreach ( var card in cards )
			{
				card.CardSelectionView = CardSelectionView;
			}
		}

		public void ClearSelection()
		{
			foreach ( var card in _cards )
			{
				// Clears focus on every loaded card, which shows its border again, and hides its
				// remove button.
				card.SetFocus( false );
				card.SetVisibilityActionRemove( false );
			}
		}

		public List<CardView> GetCardViews()
		{
			return _cards;
		}
	}
}
