/*
 * Runs the deck-editing screen: it sorts every unit definition into the current deck, owned cards
 * not in the deck, unowned cards the player's Elo has unlocked, and unowned locked cards grouped
 * by arena, then passes each list to the view. AttachView must come first, because every method
 * reaches the view through GetView and Initialize fills the lists that the tab handlers read. A
 * swap needs two selections: CollectionCardSelected records the incoming card and DeckCardSelected
 * or ReplaceCard records the outgoing one. SwapCards then updates the view, writes the slot
 * through the collection repository and starts a deck update whose subscription DetachView
 * disposes. Tutorial hints are shown or hidden alongside the selection steps.
 */
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Mappers;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Utils.Log;
using Domain.Model;
using Garvotor.Tutorial;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using UniRx;

namespace Assets.Scripts.Ui.Screens.CardSelection
{
    /// <summary>
    /// Mutable holder pairing a card model with two flags set once through the constructor.
    /// </summary>
    public class CardSelectionInfo
    {
        public CardModel Model;
        public bool IsInDeck;
        public bool MustReplaceCard;

        public CardSelectionInfo(CardModel model, bool isInDeck, bool mustReplaceCard)
        {
            Model = model;
            IsInDeck = isInDeck;
            MustReplaceCard = mustReplaceCard;
        }
    }

    public class CardSelectionPresenter : BasePresenter<ICardSelectionView>, ICardSelectionActions
    {
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;
        private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
        private readonly IArenaRepository _arenaRepository;
        /// <summary>
        /// Taken once in the constructor; every later Elo and coin check goes through this same
        /// reference.
        /// </summary>
        private readonly global::Domain.Model.IPlayer _player;
        private readonly CardMapper _cardMapper;
        private readonly ITutorialManager _tutorialManager;
        private readonly IUserRepository _userRepository;

        /// <summary>
        /// Outgoing deck card code, set by DeckCardSelected and read by SwapCards; null until a
        /// deck card is chosen.
        /// </summary>
        private string _deckCardSelected;
        /// <summary>
        /// Incoming collection card code, set by CollectionCardSelected and read by SwapCards.
        /// </summary>
        private string _collectionCardSelected;
        /// <summary>
        /// Number of unit definitions, used as the denominator of the cards-found counter.
        /// </summary>
        private int _totalCardsCount;
        /// <summary>
        /// The three lists stay null until Initialize runs.
        /// </summary>
        private List<CardModel> _lockedModels;
        private List<CardModel> _unlockedModels;
        private List<CardModel> _availableModels;
        /// <summary>
        /// Holds only the latest deck-update subscription; each swap overwrites it.
        /// </summary>
        private System.IDisposable _updateDeckObserver;


        public CardSelectionPresenter(
            IPlayerRepository playerRepository,
            IUnitDefinitionRepository unitDefinitionRepository,
            IPlayerUnitCollectionRepository playerUnitCollectionRepository,
            IArenaRepository arenaRepository,
            CardMapper cardMapper,
            ITutorialManager tutorialManager,
            IUserRepository userRepository)
        {
            _player = playerRepository.Get();
            _unitDefinitionRepository = unitDefinitionRepository;
            _playerUnitCollectionRepository = playerUnitCollectionRepository;
            _arenaRepository = arenaRepository;
            _tutorialManager = tutorialManager;
            _cardMapper = cardMapper;
            _userRepository = userRepository;
        }


        /// <summary>
        /// The base attach must run first so GetView works inside Initialize, and Initialize must
        /// run before the default tab reads _availableModels.
        /// </summary>
        public void AttachView(CardSelectionView view)
        {
            base.AttachView(view);
            Initialize();
            AvailableTabSelected();
        }

        /// <summary>
        /// Example: definitions A, B, C and D, owned A and B, deck A, and C locked at the player's
        /// Elo give available [B], locked [C] and unlocked [D]. Owned cards leave both the locked
        /// and unlocked lists whatever their lock state.
        /// </summary>
        public void Initialize()
        {
            IDeck deck = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck();
            List<CardModel> deckModels = _cardMapper.MapList(deck.GetUnits());
            GetView().InitHandWithModel(deckModels, _playerUnitCollectionRepository.GetPlayerUnitCollection(), _player);
            // These models come from definitions and carry only the code, so they are used for
            // counting and lock checks only.
            List<CardModel> allCards = GetCardModelListFromDefinitions();
            _totalCardsCount = allCards.Count;
            List<CardModel> playerUnitCollectionAsModels = GetPlayerUnitCollectionAsModels();
            _availableModels = RemoveDeckCardsFromPlayerCollection(deckModels, playerUnitCollectionAsModels);
            // The two passes use opposite lock conditions, so each definition lands in exactly one
            // of the two lists.
            _lockedModels = allCards.Where(model => _arenaRepository.IsUnitLocked(_player.EloRating, _unitDefinitionRepository.GetUnitDefinition(model.Code))).ToList();
            _lockedModels = RemovePlayerCards(_lockedModels, playerUnitCollectionAsModels);
            _unlockedModels = allCards.Where(model => !_arenaRepository.IsUnitLocked(_player.EloRating, _unitDefinitionRepository.GetUnitDefinition(model.Code))).ToList();
            _unlockedModels = RemovePlayerCards(_unlockedModels, playerUnitCollectionAsModels);
            GetView().InitAvailableCollectionWithModel(_availableModels, _unitDefinitionRepository, _player, false);
            GetView().InitUnlockedCollectionWithModel(_unlockedModels, _unitDefinitionRepository, _player, true);
            CreateLockedCategoriesByElo(_lockedModels, _unitDefinitionRepository, _player);
            GetView().SetAverageCost(CalculateAverageCost());
        }

        /// <summary>
        /// Matches by Code and works on a copy, so the caller's list is unchanged; every entry
        /// sharing a code with any collection card is dropped, and an empty collection leaves the
        /// copy as it is.
        /// </summary>
        private List<CardModel> RemovePlayerCards(List<CardModel> lockedModels, List<CardModel> playerCollectionModels)
        {
            List<CardModel> newLockedList = new List<CardModel>(lockedModels);
            newLockedList.RemoveAll(model => playerCollectionModels.Any(deckModel => model.Code == deckModel.Code));
            return newLockedList;
        }

        private List<CardModel> RemoveDeckCardsFromPlayerCollection(List<CardModel> deckModels, List<CardModel> availableModels)
        {
            List<CardModel> newAvailableList = new List<CardModel>(availableModels);
            newAvailableList.RemoveAll(model => deckModels.Any(deckModel => model.Code == deckModel.Code));
            return newAvailableList;
        }

        /// <summary>
        /// Goes through arenas in the order the repository returns them and groups locked cards
        /// whose UnlockAtArena equals the arena's Ordinal. An arena with EloRequired 1200 gets the
        /// label "1200+". Arenas with no matching card get no category, and a card whose ordinal
        /// matches no arena gets none either.
        /// </summary>
        private void CreateLockedCategoriesByElo(List<CardModel> lockedList, IUnitDefinitionRepository unitRepository, global::Domain.Model.IPlayer player)
        {
            List<Arena> arenas = _arenaRepository.GetAllOrderByElo();
            foreach (var arena in arenas)
            {
                List<CardModel> unitByArena = lockedList.Where(model =>
                {
                    UnitDefinition unitDefinition = _unitDefinitionRepository.GetUnitDefinition(model.Code);
                    return unitDefinition.UnlockAtArena == arena.Ordinal;
                }).ToList();
                if (unitByArena.Count > 0)
                {
                    GetView().CreateLockedCategory(arena.EloRequired + "+", unitByArena, unitRepository, player);
                }
            }
        }

        /// <summary>
        /// The code must belong to an owned card; otherwise the lookup returns null before the view
        /// receives it. Both selections are cleared before the selector is filled, so only this
        /// card stays marked.
        /// </summary>
        public void CollectionCardSelected(string code)
        {
            _collectionCardSelected = code;
            GetView().SetModelInReplaceCard(GetCardModelFromUnitRepo(code), GetUnitDefinition(code), _player);
            GetView().ClearDeckSelection();
            GetView().ClearCollectionSelection();
            GetView().SetModelInSelector(false, GetCardModelFromUnitRepo(code), GetUnitDefinition(code), _player);
            GetView().SetFocusSelector();
        }

        public void DeckCardSelected(string code)
        {
            _deckCardSelected = code;
            GetView().ClearDeckSelection();
            GetView().ClearCollectionSelection();
            // The true flag marks the selector as showing a deck card.
            GetView().SetModelInSelector(true, GetCardModelFromUnitRepo(code), GetUnitDefinition(code), _player);
            GetView().SetFocusSelector();

            ShowCardSelectorTutorialIfNeeded(code);
            // The hand hint is hidden after any deck selection, whether or not the selector
            // tutorial was just shown.
            HideTutorialHint();
        }

        /// <summary>
        /// Both selected codes must match owned cards. The view is swapped first, then the deck
        /// slot that holds the outgoing code supplies the position to overwrite.
        /// </summary>
        public void SwapCards()
        {
            CardModel collectionSelected = GetCardModelFromUnitRepo(_collectionCardSelected);
            CardModel deckSelected = GetCardModelFromUnitRepo(_deckCardSelected);
            
            GetView().SetModelInCollectionCardSelected(deckSelected, GetUnitDefinition(deckSelected.Code), _player);
            GetView().SetModelInDeckCardSelected(collectionSelected, GetUnitDefinition(collectionSelected.Code), _player);
            
            // The slots are copied into a List so that Find can search them by unit code.
            IDeck playerDeck = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck();
            var deckSlots = new List<UnitSlot>(playerDeck.GetUnitsSlots());
            var position = deckSlots.Find(x => x.Unit.GetCode() == deckSelected.Code).Position;

            UpdatePlayerDeck(position, collectionSelected);
            // Recomputed from the repository's deck after StoreDeckUnit, so the shown average
            // includes the new card.
            GetView().SetAverageCost(CalculateAverageCost());
        }

        /// <summary>
        /// Stores the slot locally first, then sends the whole deck for the current user. Only the
        /// newest subscription is kept for disposal.
        /// </summary>
        private void UpdatePlayerDeck(int position, CardModel collectionSelected)
        {
            _playerUnitCollectionRepository.StoreDeckUnit(position, collectionSelected.Code);
            _updateDeckObserver = _playerUnitCollectionRepository.UpdateDeck(_userRepository.Get())
                .Subscribe(OnUpdateDeckSuccess);
        }

        /// <summary>
        /// Logs the same message whatever value the update emits.
        /// </summary>
        public void OnUpdateDeckSuccess(bool success)
        {
            DLog.Info("Deck updated successfully!");
        }

        public void OpenStatScreen(string code, bool isInDeck)
        {
            GetView().ShowStatScreen(GetCardModelFromUnitRepo(code), isInDeck);
        }

        public float CalculateAverageCost()
        {
            return _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck().CalculateAverageCost();
        }

        /// <summary>
        /// Maps the whole owned collection again on every call and returns null when the code is
        /// not owned.
        /// </summary>
        private CardModel GetCardModelFromUnitRepo(string code)
        {
            List<CardModel> playerCollection = _cardMapper.MapList(_playerUnitCollectionRepository.GetPlayerUnitCollection().GetUnitCollection().PlayerUnitCollection());
            return playerCollection.Find(card => card.Code == code);
        }

        private List<CardModel> GetPlayerUnitCollectionAsModels()
        {
            List<CardModel> playerCollection = _cardMapper.MapList(_playerUnitCollectionRepository.GetPlayerUnitCollection().GetUnitCollection().PlayerUnitCollection());
            return playerCollection;
        }

        private List<CardModel> GetCardModelListFromDefinitions()
        {
            List<CardModel> cardsModels = new List<CardModel>();
            List<UnitDefinition> unitDefinitions = _unitDefinitionRepository.GetAllUnitDefinitions();
            foreach (var unitDefinition in unitDefinitions)
            {
                // Only the code is real; the numeric fields are zero and the flag false.
                cardsModels.Add(new CardModel(unitDefinition.Code, 0, 0, 0, 0, 0, false, 0, 0));
            }

            return cardsModels;
        }

        private UnitDefinition GetUnitDefinition(string code)
        {
            return _unitDefinitionRepository.GetUnitDefinition(code);
        }

        /// <summary>
        /// Keeps the list scrolled to the top and frozen while a replacement is pending;
        /// ResetCollectionView unfreezes it.
        /// </summary>
        public void FocusAllDeckCards()
        {
            GetView().HandViewFocusAllDeckCards();
            GetView().ShowReplaceCard();
            GetView().HideCardSelector();
            GetView().ScrollToTop();
            GetView().FreezeScroll();
        }

        public void ResetCollectionView()
        {
            GetView().ClearDeckSelection();
            GetView().ClearCollectionSelection();
            GetView().HideReplaceCard();
            GetView().UnFreezeScroll();
        }

        /// <summary>
        /// cardCode is the outgoing deck card; the incoming one must already be stored through
        /// CollectionCardSelected. DeckCardSelected must come first, since it sets the code
        /// SwapCards reads.
        /// </summary>
        public void ReplaceCard(string cardCode)
        {
            DeckCardSelected(cardCode);
            SwapCards();
            ResetCollectionView();
            GetView().SetFocusCardView();
            GetView().HideCardSelector();
        }

        public void AvailableTabSelected()
        {
            GetView().ShowAvailableCollection();
            GetView().HideUnlockedCollection();
            GetView().HideUnlockedCardTitle();
            GetView().HideLockedCollection();
            GetView().HideComingSoonCards();
            GetView().HideCardSelector();
            // Counts owned cards outside the deck, so owning 15 with 8 in the deck out of 40
            // definitions gives 7 of 40.
            GetView().SetCardsFoundsValues(_availableModels.Count, _totalCardsCount);
        }

        public void LockedTabSelected()
        {
            GetView().HideAvailableCollection();
            // The unlocked section and its title are shown only when there is at least one
            // unlocked unowned card.
            if (_unlockedModels.Count > 0)
            {
                GetView().ShowUnlockedCollection();
                GetView().ShowUnlockedCardTitle();
            }
            GetView().ShowLockedCategories();
            GetView().HideComingSoonCards();
            GetView().HideCardSelector();
        }

        public void ComingSoonTabSelected()
        {
            GetView().HideAvailableCollection();
            GetView().HideUnlockedCollection();
            GetView().HideUnlockedCardTitle();
            GetView().HideLockedCollection();
            GetView().ShowComingSoonCards();
            GetView().HideCardSelector();
        }

        public void UiReady()
        {
            ShowTutorialHintIfRequired();
        }

        #region Card selection tutorial

        /// <summary>
        /// Picks the first deck unit with enough copies to upgrade; unlike the selector check
        /// below, coins are not considered here.
        /// </summary>
        private void ShowTutorialHintIfRequired()
        {
            if (_tutorialManager.ShowCardToLevelUpHint())
            {
                IUnit upgradableUnit = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck().GetUnits()
                    .FirstOrDefault(unit => unit.Copies >= unit.UpgradeCopiesCost);

                if (upgradableUnit != null)
                    GetView().ShowTutorialHand(upgradableUnit.GetCode());
            }
        }
        
        private void HideTutorialHint()
        {
            GetView().HideTutorialHand();
        }
        /// <summary>
        /// The visibility is always set, so a hint left over from an earlier selection is cleared
        /// when the new card does not qualify.
        /// </summary>
        private void ShowCardSelectorTutorialIfNeeded(string code)
        {
            var showCardSelectorTutorial = false;

            if (_tutorialManager.ShowCardToLevelUpHint())
            {
                IUnit selectedUnit = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetDeck().GetUnits()
                    .FirstOrDefault(unit => unit.GetCode() == code);

                // CanUpgrade receives the player's current coin count.
                if (selectedUnit != null && selectedUnit.CanUpgrade(_player.PlayerProfile.Coins))
                    showCardSelectorTutorial = true;
            }

            GetView().SetCardSelectionTutorialVisibility(showCardSelectorTutorial);
        }
        
        #endregion

        public void DetachView()
        {
            base.DetachView();
            DetachEvents();
        }

        /// <summary>
        /// Only the most recent deck-update subscription is disposed here.
        /// </summary>
        private void DetachEvents()
        {
            if (_updateDeckObserver == null)
                return;
            
            _updateDeckObserver.Dispose();
        }
    }
}
