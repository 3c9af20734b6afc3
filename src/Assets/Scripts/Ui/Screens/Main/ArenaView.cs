/*
 * Unity screen for the arena that wires its buttons to ArenaPresenter and shows what the presenter
 * asks for: username, Elo count, tutorial progress, hints and screen changes through UiManager.
 * Start gathers services from the application component and builds the presenter, which at once
 * pushes the starting state into this view. Start then hooks up the click handlers. Opening a
 * chest from the crown progress widget calls back into OnOpenChest, which swaps this screen for
 * the chest screen.
 */
using Assets.Scripts.Tutorial;
using Domain.Model.Chest;
using Injection.Components;
using Sound;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Widgets;
using Assets.Scripts.Ui.Widgets.Tutorial;
using Utils.Subscriber;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Screens.Main
{
    public class ArenaView : BaseUIScreen<IArenaView>, IArenaView, IArenaActions, IOpenChestListener, BaseViewContract
    {
        
        private const string TidNeedToOpenChest = "TID_box_tuto_open";
        private const string TutorialBodyKey = "tuto_09";

        public Text PlayerName;
        public Text EloCount;
        public Button BattleButton, ConfigButton, TrainingButton, TutorialBattle;
        public MainCrownChestProgressView CrownChestProgressView;
        public GameObject TutorialHolder, RegularButtons, TutorialButtons;
        public Text TutorialSteps;
        public Slider TutorialStepsProgress;
        private ArenaPresenter _arenaPresenter;
        private ISoundManager _soundFxManager;
        private BillboardHintFactory _billboardHintFactory;
        private UIHighlightView _uIHighlithView;

        /// <summary>
        /// The billboard factory and highlight view are assigned before InitializePresenter because
        /// OnViewStart may call ShowTutorialHint, which uses both.
        /// </summary>
        private void Start()
        {
            base.Start();
            IApplicationComponent application = ApplicationContext.Get().GetApplicationComponent();
            _billboardHintFactory = new BillboardHintFactory();
            _uIHighlithView = application.GetUIHighlightView();
            _arenaPresenter = InitializePresenter(application);
            _soundFxManager = application.GetSoundFxManager();
            CrownChestProgressView.SetOpenChestListener(this);

            AddButtonsActionsListeners();
            AddButtonsSoundsListeners();
        }

        public void LaunchGame()
        {
            _arenaPresenter.LaunchGame();
        }

        public void LaunchTrainingGame()
        {
            _arenaPresenter.LaunchTrainingGame();
        }

        public void ShowNeedToOpenChest()
        {
            UiManager.ShowModalText(TidNeedToOpenChest);
        }

        public void ShowUserPreferences()
        {
            UiManager.ShowScreenOnTop("UserPreferencesPopup");
        }

        /// <summary>
        /// Moves to matchmaking: it shows the searching screen, hides the background, dock and top
        /// bar, and closes the main screen.
        /// </summary>
        public void TransitionToBattle()
        {
            UiManager.ShowScreen("SearchingOpponentScreen");
            UiManager.HideBackground();
            UiManager.HideDock();
            UiManager.HideTopBar();
            UiManager.CloseScreen("MainScreen");
        }

        public void SetUsername(string username)
        {
            PlayerName.text = username;
        }

        public void SetEloCount(int count)
        {
            EloCount.text = count.ToString();
        }

        public void OnOpenChest(ChestInfo chestInfo)
        {
            UpdateTopBarInfo();
            OpenChestInfoScreen(chestInfo);
        }

        public void UpdateTopBarInfo()
        {   
            UiManager.RefreshTopBarInfo();
        }

        /// <summary>
        /// The top bar is refreshed before it is hidden, and the chest info is handed to the new
        /// screen.
        /// </summary>
        public void OpenChestInfoScreen(ChestInfo info)
        {
            UpdateTopBarInfo();
            UiManager.ShowScreen("OpenChestScreen", info);
            UiManager.HideTopBar();
            UiManager.HideDock();
            UiManager.CloseScreen("MainScreen");
        }

        /// <summary>
        /// Creates a new billboard under TutorialHolder on every call. It then highlights that
        /// holder together with the crown chest progress widget.
        /// </summary>
        public void ShowTutorialHint()
        {
            var billBoardHint = _billboardHintFactory.create(TutorialHolder.transform);
            billBoardHint.SetBillboardInfo(new BillBoardInfo(TutorialBodyKey, BillBoardExpression.Rocky6));
            _uIHighlithView.SetUIElements(new GameObject[] { TutorialHolder, CrownChestProgressView.gameObject }).HighlightElements();
        }
        
        /// <summary>
        /// True shows the regular buttons and hides the tutorial ones, and false does the reverse,
        /// so exactly one group is active.
        /// </summary>
        public void ToggleRealTimeButtons(bool showPlayRealTime)
        {
            RegularButtons.SetActive(showPlayRealTime);
            TutorialButtons.SetActive(!showPlayRealTime);
        }

        /// <summary>
        /// Fills the bar with the step ratio and shows it as text. For example, step 3 of 8 gives a
        /// value of 0.375 and the label "3/8".
        /// </summary>
        public void ShowTutorialSteps(int tutorialStep, int tutorialSteps)
        {
            TutorialStepsProgress.value = ((float)tutorialStep / (float)tutorialSteps);
            TutorialSteps.text = $"{tutorialStep}/{tutorialSteps}";
        }

        public void ConfigButtonClicked()
        {
            _arenaPresenter.HandleConfigButton();
        }

        /// <summary>
        /// AttachView must come before OnViewStart, since OnViewStart writes to the view through
        /// GetView.
        /// </summary>
        private ArenaPresenter InitializePresenter(IApplicationComponent applicationComponent)
        {
            var presenter = new ArenaPresenter(applicationComponent.GetAmplitudeEventLogger(),
                    applicationComponent.GetPlayerRepository(),
                    applicationComponent.GetBattleClient(),
                    applicationComponent.GetUserRepository(),
                    applicationComponent.GetTutorialManager());
            presenter.AttachView(this);
            presenter.OnViewStart();
            return presenter;
        }

        private void PlayButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiPressButton);
        }

        /// <summary>
        /// These sound listeners sit alongside the action listeners, so each of the four buttons
        /// both plays the press sound and triggers its action.
        /// </summary>
        private void AddButtonsSoundsListeners()
        {
            BattleButton.onClick.AddListener(PlayButtonPressed);
            TutorialBattle.onClick.AddListener(PlayButtonPressed);
            TrainingButton.onClick.AddListener(PlayButtonPressed);
            ConfigButton.onClick.AddListener(PlayButtonPressed);
           
        }

        /// <summary>
        /// Both TutorialBattle and TrainingButton start a singleplayer training game, and only
        /// BattleButton starts multiplayer.
        /// </summary>
        private void AddButtonsActionsListeners()
        {
            BattleButton.onClick.AddListener(LaunchGame);
            TutorialBattle.onClick.AddListener(LaunchTrainingGame);
            TrainingButton.onClick.AddListener(LaunchTrainingGame);
            ConfigButton.onClick.AddListener(ConfigButtonClicked);
        }
    }
}
