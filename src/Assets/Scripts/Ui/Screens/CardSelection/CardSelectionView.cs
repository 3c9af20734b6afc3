/*
 * Runs the card selection screen, where the player picks cards for a hand from a collection, as
 * the passive view of CardSelectionPresenter. Tab buttons, taps on cards and background clicks are
 * passed on to the presenter. The presenter is attached to this object through ICardSelectionView
 * and drives the Init, Set, Focus and Show/Hide methods, which fill the hand and collection grids
 * and move one floating selector card. Start wires the listeners, builds the selector and
 * replace-card instances, and creates the presenter only if none exists yet. Data given to SetData
 * waits for the next Update, and LateUpdate tells the presenter the UI is ready on the third
 * frame.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Mappers;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Ui.Screens.StatsScreen;
using Assets.Scripts.Ui.Widgets;
using Assets.Scripts.Ui.Widgets.Tutorial;
using Domain;
using Domain.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Injection.Components;
using Sound;
using DG.Tweening;

namespace Assets.Scripts.Ui.Screens.CardSelection
{
    public class CardSelectionView : BaseUIScreen<ICardSelectionView>, ICardSelectionView, IDataSettableUIScreen<CardSelectionInfo>, IPointerClickHandler
    {
        /// <summary>
        /// Created in Start only when still null, so a presenter set earlier is kept; it is
        /// detached again in OnDestroy.
        /// </summary>
        private CardSelectionPresenter _cardSelectionPresenter;
        public HandView HandView;
        public CollectionView CollectionView;
        public GameObject ReplaceCardSlot;
        public Text AverageHandCostTexts;
        public VerticalLayoutGroup VerticalGroup;
        public Button CollectionTab;
        public Button LockedTab;
        public Button ComingSoonTab;
        public Image UnselectedCollectionTab;
        public Image UnselectedLockedTab;
        public Image UnselectedComingSoonTab;
        public GameObject UnlockedCardTitle;
        public Transform AvailableGridParent;
        public Transform UnlockedGridParent;
        public Transform ComingSoonGridParent;
        public GameObject LockedCategoryModel;
        public GameObject LockedTitleModel;
        public GameObject CardsFoundRoot;
        public Text CardsFoundText;
        public GameObject TutorialHolder;
        public GameObject TutorialBillboardHolder;
        /// <summary>
        /// The hand card chosen last through DeckCardSelected or ReplaceCard. SetFocusCardView,
        /// SetModelInDeckCardSelected and a deck-side SetModelInSelector all read it, so one of
        /// those two setters must have run first.
        /// </summary>
        private BaseCardView _deckCardView;
        /// <summary>
        /// Set by CollectionCardSelected and read when a collection card's model is replaced or the
        /// selector is placed over a collection card.
        /// </summary>
        private BaseCardView _collectionCardView;
        private ScrollRect _collectionScroll;
        /// <summary>
        /// The single floating card built in CreateCardSelector; it stays inactive until
        /// SetModelInSelector shows it and moves it onto the chosen card.
        /// </summary>
        private SelectorCardView _cardSelector;
        private CardView _replaceCardView;

        /// <summary>
        /// Custom format with one fixed and one optional decimal and no integer placeholder: 3.456
        /// gives "3.46", 4 gives "4.0" and 0.5 gives ".5".
        /// </summary>
        private const string DecimalFormat = ".0#";

        private const string SelectorParentPath = "Root/Viewport/Content";
        private const string SelectorPrefabPath = "UI/Views/Cards/SelectedCardDeckItem";
        private const string SelectorRootName = "CardSelectorRoot";
        private const string SelectorName = "CardSelector";
        /// <summary>
        /// ScrollToValue skips the tween when the target is this close to the current position:
        /// from 0.50, a target of 0.53 does nothing, while 0.60 animates.
        /// </summary>
        private const float ScrollDeadValue = 0.05f;

        /// <summary>
        /// Each CreateLockedCategory appends a title and then a grid, and the two are shown and
        /// hidden together; nothing here removes entries.
        /// </summary>
        private List<GameObject> lockedCategoryGOs = new List<GameObject>();
        /// <summary>
        /// Pending selection from SetData; the next Update applies it and then clears it.
        /// </summary>
        private CardSelectionInfo _info;
        /// <summary>
        /// Tutorial hand instance, loaded once on the first ShowTutorialHand and reparented on
        /// later calls.
        /// </summary>
        private GameObject _tutoselector;
        /// <summary>
        /// Frame counter for LateUpdate: it rises 0, 1, 2, the third LateUpdate calls UiReady and
        /// sets it to 3, and after that nothing happens.
        /// </summary>
        private int _uiReady;
        private BillboardHintFactory _billboardHintFactory;
        private UIHighlightView _uiHighlightView;

        private const string PathCardViewPrefab = "UI/Views/Cards/CardDeckItem";
        private const string ReplaceCardRoot = "Root/Viewport/Content/ReplaceCardSlot/CardHolder";
        private const string DeckCardTutorialHolder = "UI/Views/Tutorial/HandTutorial";
        private const string ReadyToLevelUpTutorialKey = "tuto_11";

        private ISoundManager _soundFxManager;

        private void Start()
        {
            base.Start();

            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            _soundFxManager = applicationComponent.GetSoundFxManager();

            // Each tab gets two listeners: the shared tab sound, added first, and then its own
            // handler, and UnityEvent calls them in the order added.
            CollectionTab.onClick.AddListener(OnCommonSwitchButtonPressed);
            LockedTab.onClick.AddListener(OnCommonSwitchButtonPressed);
            ComingSoonTab.onClick.AddListener(OnCommonSwitchButtonPressed);

            CollectionTab.onClick.AddListener(OnCollectionTabButtonPressed);
            LockedTab.onClick.AddListener(OnLockedTabButtonPressed);
            ComingSoonTab.onClick.AddListener(OnComingSoonTabButtonPressed);
            _uiHighlightView = applicationComponent.GetUIHighlightView();
            _billboardHintFactory = new BillboardHintFactory();

            // The ScrollRect on this same object is the collection scroll that every scroll method
            // here drives.
            _collectionScroll = transform.GetComponent<ScrollRect>();

            CreateCardSelector();

            // Opens with the Collection tab looking selected: its unselected overlay is hidden and
            // the other two are shown.
            DisableTab(UnselectedCollectionTab);

            if (_cardSelectionPresenter == null)
            {
                IPlayerRepository playerRepository = applicationComponent.GetPlayerRepository();
                IUnitDefinitionRepository unitRepository = applicationComponent.GetUnitDefinitionRepository();
                IPlayerUnitCollectionRepository collectionRepository = applicationComponent.GetPlayerUnitCollectionRepository();
                IArenaRepository arenaRepository = applicationComponent.GetArenaRepository();
                CardMapper cardMapper = applicationComponent.GetCardMapper();
                Garvotor.Tutorial.ITutorialManager tutorialManager = applicationComponent.GetTutorialManager();
                IUserRepository userRepository = applicationComponent.GetUserRepository();

                _cardSelectionPresenter = new CardSelectionPresenter(
                    playerRepository,
                    unitRepository,
                    collectionRepository,
                    arenaRepository,
                    cardMapper,
                    tutorialManager,
                    userRepository);

                _cardSelectionPresenter.AttachView(this);
            }

            // The locked templates are hidden, and CreateLockedCategory clones them, so new
            // categories start inactive until ShowLockedCategories turns them on.
            LockedCategoryModel.SetActive(false);
            LockedTitleModel.SetActive(false);

            // The replace-slot card is parented with worldPositionStays false, so it takes the
            // holder's local layout instead of keeping the prefab's world position.
            GameObject replaceCard = (GameObject)Instantiate(Resources.Load(PathCardViewPrefab));
            replaceCard.transform.SetParent(transform.Find(ReplaceCardRoot), false);
            _replaceCardView = replaceCard.GetComponent<CardView>();

            UiManager.ShowDock();
            UiManager.ShowTopBar();
        }

        /// <summary>
        /// Applies SetData info once: if the card is in the hand, the hand card with the same Code
        /// is selected, otherwise the collection card is selected without the scroll animation.
        /// MustReplaceCard then also focuses every hand card.
        /// </summary>
        private void Update()
        {
            if (_info != null)
            {
                if (_info.IsInDeck)
                {
                    DeckCardSelected(HandView.GetCardViews().Find(x => x.Code == _info.Model.Code));
                }
                else
                {
                    CollectionCardSelected(CollectionView.GetCardViews().Find(x => x.Code == _info.Model.Code), false);
                }

                if (_info.MustReplaceCard)
                {
                    _cardSelectionPresenter.FocusAllDeckCards();
                }

                _info = null;
            }
        }

        private void OnCommonSwitchButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiSwitchTab);
        }

        public void OnCollectionTabButtonPressed()
        {
            DisableTab(UnselectedCollectionTab);
            _cardSelectionPresenter.AvailableTabSelected();
        }

        public void OnLockedTabButtonPressed()
        {
            DisableTab(UnselectedLockedTab);
            _cardSelectionPresenter.LockedTabSelected();
        }

        public void OnComingSoonTabButtonPressed()
        {
            DisableTab(UnselectedComingSoonTab);
            _cardSelectionPresenter.ComingSoonTabSelected();
        }

        /// <summary>
        /// Hides only the given tab's unselected overlay and shows the other two, so exactly one
        /// tab looks selected; for example, passing UnselectedLockedTab leaves the collection and
        /// coming-soon overlays on.
        /// </summary>
        private void DisableTab(Image tab)
        {
            UnselectedCollectionTab.enabled = UnselectedCollectionTab != tab;
            UnselectedLockedTab.enabled = UnselectedLockedTab != tab;
            UnselectedComingSoonTab.enabled = UnselectedComingSoonTab != tab;
        }

        /// <summary>
        /// A click on the screen background resets the collection view and hides the selector when
        /// it was a drag, had no selected object, or the selected object has no Button; clicks on
        /// buttons keep the current selection.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.dragging || eventData.selectedObject == null || eventData.selectedObject.GetComponent<Button>() == null)
            {
                _cardSelectionPresenter.ResetCollectionView();
                HideCardSelector();
            }
        }

        /// <summary>
        /// The selector sits inside an empty holder under the scroll content, so it scrolls with
        /// the cards. It gets a back reference to this view and starts inactive.
        /// </summary>
        private void CreateCardSelector()
        {
            GameObject holder = new GameObject();
            holder.name = SelectorRootName;
            holder.transform.SetParent(transform.Find(SelectorParentPath), false);

            GameObject selector = (GameObject)Instantiate(Resources.Load(SelectorPrefabPath));
            selector.transform.SetParent(holder.transform, false);
            selector.name = SelectorName;
            _cardSelector = selector.GetComponent<SelectorCardView>();
            _cardSelector.CardSelectionView = this;
            _cardSelector.gameObject.SetActive(false);
        }

        public void HideCardSelector()
        {
            _cardSelector.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            _cardSelectionPresenter.DetachView();
        }

        public void SetData(CardSelectionInfo info)
        {
            _info = info;
        }

        public void InitHandWithModel(List<CardModel> cards, IPlayerUnitCollection unitCollection, IPlayer player)
        {
            HandView.LoadHand(cards, unitCollection, player);
        }

        public void InitAvailableCollectionWithModel(List<CardModel> cards, IUnitDefinitionRepository unitRepository, IPlayer player, bool isLocked)
        {
            InitCollectionWithModel(cards, AvailableGridParent, unitRepository, player, isLocked);
        }

        /// <summary>
        /// The unlocked grid is shown and loaded only when there are cards; an empty list hides it
        /// and loads nothing.
        /// </summary>
        public void InitUnlockedCollectionWithModel(List<CardModel> cards, IUnitDefinitionRepository unitRepository, IPlayer player, bool isLocked)
        {
            if (cards.Count > 0)
            {
                UnlockedGridParent.gameObject.SetActive(true);
                InitCollectionWithModel(cards, UnlockedGridParent, unitRepository, player, isLocked);
            }
            else
            {
                UnlockedGridParent.gameObject.SetActive(false);
            }
        }

        private void InitCollectionWithModel(List<CardModel> cards, Transform parent, IUnitDefinitionRepository unitRepository, IPlayer player, bool isLocked)
        {
            CollectionView.LoadCollection(cards, parent, unitRepository, player, isLocked);
        }

        /// <summary>
        /// Clones the title and grid templates beside themselves and loads the cards into the grid
        /// as locked. It then labels the "titleText" child and moves the title and then the grid to
        /// the end, so each new category follows the earlier ones with its title above it.
        /// </summary>
        public void CreateLockedCategory(string categoryName, List<CardModel> cards, IUnitDefinitionRepository unitRepository, IPlayer player)
        {
            GameObject newCategory = Instantiate(LockedCategoryModel, LockedCategoryModel.transform.parent);
            GameObject newCategoryTitle = Instantiate(LockedTitleModel, LockedTitleModel.transform.parent);
            CollectionView.LoadCollection(cards, newCategory.transform, unitRepository, player, true);
            newCategoryTitle.transform.Find("titleText").GetComponent<Text>().text = categoryName;
            newCategoryTitle.transform.SetAsLastSibling();
            newCategory.transform.SetAsLastSibling();
            lockedCategoryGOs.Add(newCategoryTitle);
            lockedCategoryGOs.Add(newCategory);
        }

        /// <summary>
        /// Turns the tutorial holder on and puts the hint prefab under its first child, creating
        /// the prefab only on the first call; the hand view then shows the hand for the given unit.
        /// </summary>
        public void ShowTutorialHand(string unitCode)
        {
            TutorialHolder.SetActive(true);
            if(_tutoselector == null)
            {
                _tutoselector = Instantiate((GameObject)Resources.Load(DeckCardTutorialHolder));
            }
            _tutoselector.transform.SetParent(TutorialHolder.transform.GetChild(0), false);
            HandView.ShowTutorialHand(unitCode, TutorialHolder.transform, _uiHighlightView);
        }

        public void HideTutorialHand()
        {
            TutorialHolder.SetActive(false);
        }

        /// <summary>
        /// When shown, a new billboard with the level-up text is created, everything under the root
        /// except the selector is blocked, and the selector and billboard are highlighted. The
        /// false branch only hides the selector's hand.
        /// </summary>
        public void SetCardSelectionTutorialVisibility(bool visible)
        {
            if (visible)
            {
                _cardSelector.ShowTutorialHand();
                BillboardHint readyToLevelUpBillboard = _billboardHintFactory.create(TutorialBillboardHolder.transform);
                readyToLevelUpBillboard.SetBillboardInfo(new BillBoardInfo(ReadyToLevelUpTutorialKey, BillBoardExpression.Rocky1));
                _uiHighlightView.BlockUIElements(transform.root.gameObject, new GameObject[] { _cardSelector.gameObject });
                _uiHighlightView.SetUIElements(new GameObject[] { _cardSelector.gameObject, readyToLevelUpBillboard.gameObject }).HighlightElements();
            }
            else
            {
                _cardSelector.HideTutorialHand();
            }
        }

        /// <summary>
        /// The scroll target is the card's world y divided by the layout's preferred height; for
        /// example, y 600 over a height of 2000 gives 0.3. With doScroll this goes through the
        /// animated ScrollToValue, otherwise it is set directly.
        /// </summary>
        public void CollectionCardSelected(CardView cardView, bool doScroll)
        {
            _collectionCardView = cardView;
            _cardSelectionPresenter.CollectionCardSelected(cardView.Code);
            HideReplaceCard();

            if (doScroll)
            {
                ScrollToValue(cardView.transform.position.y / VerticalGroup.preferredHeight);
            }
            else
            {
                // Without scrolling, the position is set at once; an infinite or undefined value
                // is turned into 0, as ScrollToValue does with infinity.
                float value = cardView.transform.position.y / VerticalGroup.preferredHeight;
                if (float.IsInfinity(value) || float.IsNaN(value))
                {
                    value = 0;
                }
                _collectionScroll.verticalNormalizedPosition = value;
            }

        }

        /// <summary>
        /// Scrolls to the top first, where 1 is the top of a ScrollRect's normalized position, and
        /// then passes the card's code to the presenter.
        /// </summary>
        public void DeckCardSelected(CardView cardView)
        {
            ScrollToTop();

            _deckCardView = cardView;
            _cardSelectionPresenter.DeckCardSelected(cardView.Code);
        }

        /// <summary>
        /// Takes any BaseCardView and records it as the hand card, so later deck-side calls act on
        /// it.
        /// </summary>
        public void ReplaceCard(BaseCardView cardView)
        {
            _deckCardView = cardView;
            _cardSelectionPresenter.ReplaceCard(cardView.Code);
        }

        public void SetFocusCardView()
        {
            _deckCardView.SetFocus(true);
        }

        public void SetAverageCost(float cost)
        {
            AverageHandCostTexts.text = cost.ToString(DecimalFormat);
        }

        public void SetModelInDeckCardSelected(CardModel model, UnitDefinition unitDefinition, IPlayer player)
        {
            _deckCardView.ReplaceModel(model, unitDefinition, player, false);
        }

        public void SetModelInCollectionCardSelected(CardModel model, UnitDefinition unitDefinition, IPlayer player)
        {
            _collectionCardView.ReplaceModel(model, unitDefinition, player, false);
        }

        public void SetModelInReplaceCard(CardModel model, UnitDefinition unitDefinition, IPlayer player)
        {
            _replaceCardView.ReplaceModel(model, unitDefinition, player, false);
        }

        /// <summary>
        /// The flag picks which stored card the selector is placed over, so the matching field must
        /// already be set.
        /// </summary>
        public void SetModelInSelector(bool isDeckSelected, CardModel model, UnitDefinition unitDefinition, IPlayer player)
        {
            _cardSelector.IsInDeck = isDeckSelected;
            _cardSelector.gameObject.SetActive(true);
            _cardSelector.ReplaceModel(model, unitDefinition, player, false);
            _cardSelector.transform.position = isDeckSelected ? _deckCardView.transform.position : _collectionCardView.transform.position;
        }

        public void SetFocusSelector()
        {
            _cardSelector.SetFocus(true);
            _cardSelector.AnimateFocus();
        }

        public void ClearCollectionSelection()
        {
            CollectionView.ClearSelection();
        }

        public void ClearDeckSelection()
        {
            HandView.ClearDeckSelection();
        }

        public void FocusAllDeckCards()
        {
            _cardSelectionPresenter.FocusAllDeckCards();
        }

        public void HandViewFocusAllDeckCards()
        {
            HandView.FocusAllDeckCards();
        }

        public void OpenStatScreen(string unitCode,  bool isInDeck)
        {
            _cardSelectionPresenter.OpenStatScreen(unitCode, isInDeck);
        }

        /// <summary>
        /// Opens the stats screen with the model and flag, closes the deck screen, and hides the
        /// dock and top bar.
        /// </summary>
        public void ShowStatScreen(CardModel model, bool isInDeck)
        {
            StatScreenInfo info = new StatScreenInfo(model, isInDeck);
            UiManager.ShowScreen<StatScreenInfo>("UnitStatsScreen", info);
            UiManager.CloseScreen("DeckScreen");
            UiManager.HideDock();
            UiManager.HideTopBar();
        }

        /// <summary>
        /// Tweens to the top over 0.4 s with OutQuad; SetUpdate(true) runs the tween on unscaled
        /// time, so it still moves when Time.timeScale is 0.
        /// </summary>
        public void ScrollToTop()
        {
            DOTween.To(() => _collectionScroll.verticalNormalizedPosition, x => _collectionScroll.verticalNormalizedPosition = x, 1f, 0.4f)
            .SetEase(Ease.OutQuad)  
            .SetUpdate(true);
        }

        /// <summary>
        /// An infinite target becomes 0, and targets inside ScrollDeadValue of the current position
        /// are ignored; otherwise it uses the same 0.4 s unscaled tween as ScrollToTop.
        /// </summary>
        public void ScrollToValue(float value)
        {
            if (float.IsInfinity(value))
            {
                value = 0;
            }

            if (Mathf.Abs(value - _collectionScroll.verticalNormalizedPosition) < ScrollDeadValue)
            {
                return;
            }

            DOTween.To(() => _collectionScroll.verticalNormalizedPosition, x => _collectionScroll.verticalNormalizedPosition = x, value, 0.4f)
            .SetEase(Ease.OutQuad)  
            .SetUpdate(true);
        }

        public void ShowReplaceCard()
        {
            ReplaceCardSlot.SetActive(true);
        }

        public void HideReplaceCard()
        {
            ReplaceCardSlot.SetActive(false);
        }

        /// <summary>
        /// Disabling the ScrollRect component stops the user from dragging the collection until
        /// UnFreezeScroll turns it back on.
        /// </summary>
        public void FreezeScroll()
        {
            _collectionScroll.enabled = false;
        }

        public void UnFreezeScroll()
        {
            _collectionScroll.enabled = true;
        }

        /// <summary>
        /// The available grid and the cards-found counter are shown and hidden together.
        /// </summary>
        public void ShowAvailableCollection()
        {
            AvailableGridParent.gameObject.SetActive(true);
            ShowCardsFounds();
        }

        public void HideAvailableCollection()
        {
            AvailableGridParent.gameObject.SetActive(false);
            HideCardsFounds();
        }

        public void ShowUnlockedCollection()
        {
            UnlockedGridParent.gameObject.SetActive(true);
        }

        public void HideUnlockedCollection()
        {
            UnlockedGridParent.gameObject.SetActive(false);
        }

        public void ShowLockedCategories()
        {
            foreach (GameObject go in lockedCategoryGOs)
            {
                go.SetActive(true);
            }
        }

        public void HideLockedCollection()
        {
            foreach (GameObject go in lockedCategoryGOs)
            {
                go.SetActive(false);
            }
        }

        public void ShowUnlockedCardTitle()
        {
            UnlockedCardTitle.SetActive(true);
        }

        public void HideUnlockedCardTitle()
        {
            UnlockedCardTitle.SetActive(false);
        }

        public void ShowCardsFounds()
        {
            CardsFoundRoot.SetActive(true);
        }

        public void HideCardsFounds()
        {
            CardsFoundRoot.SetActive(false);
        }

        public void ShowComingSoonCards()
        {
            ComingSoonGridParent.gameObject.SetActive(true);
        }

        public void HideComingSoonCards()
        {
            ComingSoonGridParent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Writes the count as "current/total", for example 12 and 40 give "12/40".
        /// </summary>
        public void SetCardsFoundsValues(int current, int total)
        {
            CardsFoundText.text = current + "/" + total;
        }

        /// <summary>
        /// Waits two frames before signalling readiness, so UiReady runs on the third LateUpdate
        /// and only once.
        /// </summary>
        public void LateUpdate()
        {
            if (_uiReady == 2)
            {
                _cardSelectionPresenter.UiReady();
                _uiReady++;
            }
            else if (_uiReady < 2)
            {
                _uiReady++;
            }
        }
    }
}
