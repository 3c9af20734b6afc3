using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Models;
using Domain.Model;

namespace Assets.Scripts.Ui.Screens.CardSelection
{
    /// <summary>
    /// The deck screen as its presenter drives it: the hand, the collection tabs, the selector card,
    /// the replace slot, scrolling and the tutorial hints.
    /// </summary>
    public interface ICardSelectionView : BaseViewContract
    {
        void InitHandWithModel(List<CardModel> cards, IPlayerUnitCollection unitCollection, IPlayer player);

        void InitAvailableCollectionWithModel(List<CardModel> cards, IUnitDefinitionRepository unitRepository, IPlayer player, bool isLocked);

        void InitUnlockedCollectionWithModel(List<CardModel> cards, IUnitDefinitionRepository unitRepository, IPlayer player, bool isLocked);

        /// <summary>
        /// Adds a titled group of locked cards to the locked tab.
        /// </summary>
        void CreateLockedCategory(string categoryName, List<CardModel> cards, IUnitDefinitionRepository unitRepository, IPlayer player);

        void SetAverageCost(float cost);

        void SetCardsFoundsValues(int current, int total);

        /// <summary>
        /// Shows the selector card over the picked deck or collection card.
        /// </summary>
        void SetModelInSelector(bool isDeckSelected, CardModel model, UnitDefinition unitDefinition, IPlayer player);

        void SetModelInReplaceCard(CardModel model, UnitDefinition unitDefinition, IPlayer player);

        void SetModelInDeckCardSelected(CardModel model, UnitDefinition unitDefinition, IPlayer player);

        void SetModelInCollectionCardSelected(CardModel model, UnitDefinition unitDefinition, IPlayer player);

        void SetFocusSelector();

        void SetFocusCardView();

        void ClearDeckSelection();

        void ClearCollectionSelection();

        void HandViewFocusAllDeckCards();

        void ShowReplaceCard();

        void HideReplaceCard();

        void HideCardSelector();

        void ScrollToTop();

        void FreezeScroll();

        void UnFreezeScroll();

        void ShowAvailableCollection();

        void HideAvailableCollection();

        void ShowUnlockedCollection();

        void HideUnlockedCollection();

        void ShowUnlockedCardTitle();

        void HideUnlockedCardTitle();

        void ShowLockedCategories();

        void HideLockedCollection();

        void ShowComingSoonCards();

        void HideComingSoonCards();

        void ShowStatScreen(CardModel model, bool isInDeck);

        void ShowTutorialHand(string unitCode);

        void HideTutorialHand();

        void SetCardSelectionTutorialVisibility(bool visible);
    }
}
