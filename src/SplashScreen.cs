/*
 * Hosts the startup splash view. On Start it pulls its dependencies from the application
 * component, builds a SplashPresenter with them, attaches itself as that presenter's view and
 * hands control to the presenter. The presenter then calls the public methods here to swap between
 * the two splash presentations, show a force-update or error popup, and finally move to the main
 * or battle screen. The splash swap relies on the canvas, UI camera and sound manager cached in
 * Start, so Start must run before those calls. Both navigation methods go through NextScreen,
 * which opens the target screen and then closes this one.
 */
using UnityEngine;
using UnityEngine.UI;
using Sound;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Screens.Splash;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Logic;
using Garvotor.Tutorial;
using Notification;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Deploy;
using Ui.Settings;
using Ui.Screens.Splash;
using Domain.Repository;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Game.Factory;
using Login;
using Assets.Scripts.Utils.Log;
using Injection.Components;

/// <summary>
/// Passes itself to BaseUIScreen as the view type, so the presenter talks to this component only
/// through ISplashScreen.
/// </summary>
public class SplashScreen : BaseUIScreen<ISplashScreen>, ISplashScreen
{
    /// <summary>
    /// Keys for localized text, handed to UiManager.ShowGenericPopUp; both popups share the accept
    /// key.
    /// </summary>
    const string ForceUpdatePopUpTitleLocalizationTemplateKey = "TID_client_version_error_title";
    const string ForceUpdatePopUpBodyLocalizationTemplateKey = "TID_update_app";
    const string ErrorPopUpTitleLocalizationTemplateKey = "TID_oops";
    const string ErrorPopUpBodyLocalizationTemplateKey = "TID_unknown_error";
    const string PopUpAcceptLocalizationTemplateKey = "TID_accept";

    /// <summary>
    /// Inspector references: GarvotorSplash is the object shown during the first splash, and
    /// SplashCamera renders while it is up.
    /// </summary>
    public Button DebugButton;
    public GameObject GarvotorSplash;
    public Camera SplashCamera;

    /// <summary>
    /// Filled in Start. The splash swap uses the camera, canvas and sound manager, so calling
    /// ShowGarvotorSplash or ShowApplicationSplash before Start would dereference null.
    /// </summary>
    SplashPresenter _splashPresenter;
    ISoundManager _soundFxManager;
    Camera _uiCamera;
    Canvas _uiCanvas;

    void Start()
    {
        base.Start();
        IApplicationComponent app = ApplicationContext.Get().GetApplicationComponent();

        IUserRepository userRepository = app.GetUserRepository();
        IUnitDefinitionRepository unitDefinitionRepository = app.GetUnitDefinitionRepository();
        ISettingsRepository settingsRepository = app.GetSettingRepository();
        ISpawnStrategyRepository spawnStrategyRepository = app.GetSpawnStrategyRepository();
        IPlayerUnitCollectionRepository playerUnitCollectionRepository = app.GetPlayerUnitCollectionRepository();
        IPlayerRepository playerRepository = app.GetPlayerRepository();
        IEntityFactory entityFactory = app.GetEntityFactory();
        IArenaRepository arenaRepository = app.GetArenaRepository();
        IEventLogger eventLogger = app.GetAmplitudeEventLogger();
        IDeployStrategyResolver deployStrategyResolver = app.GetDeplyStrategyResolver();
        IUnitUpgradeDefinitionRepository unitUpgradeDefinitionRepository = app.GetUnitUpgradeDefinitionRepository();
        IChestBoardRespository chestBoardRepository = app.GetChestBoardRepository();
        IAiPlayerRepository aiPlayerRepository = app.GetAiPlayerRepository();
        IVersionRepository versionRepository = app.GetVersionRepository();
        IUserCredentialsRepository userCredentialsRepository = app.GetUserCredentialsRepository();
        BattleStateMachine battleStateMachine = app.GetBattleStateMachine();
        BattleConnectionClient battleClient = app.GetBattleClient();
        ITutorialManager tutorialManager = app.GetTutorialManager();
        INotificationInitializer notificationInitializer = app.GetNotificationInitializer();
        Contexts contexts = app.GetContexts();
        ILoginPlatform loginPlatform = app.GetLoginPlatform();
        IGameSettings gameSettings = app.GetGameSettings();
        IChestDefinitionRepository chestDefinitionRepository = app.GetChestDefinitionRepository();

        _uiCamera = app.GetUiCamera();
        _uiCanvas = app.GetCanvas();
        _soundFxManager = app.GetSoundFxManager();

        _splashPresenter = new SplashPresenter(userRepository,
                                               unitDefinitionRepository,
                                               settingsRepository,
                                               spawnStrategyRepository,
                                               playerUnitCollectionRepository,
                                               playerRepository, 
                                               entityFactory, 
                                               arenaRepository,
                                               eventLogger,
                                               deployStrategyResolver,
                                               unitUpgradeDefinitionRepository,
                                               chestBoardRepository,
                                               aiPlayerRepository, 
                                               battleStateMachine, 
                                               battleClient,
                                               tutorialManager,
                                               versionRepository,
                                               userCredentialsRepository,
                                               notificationInitializer,
                                               contexts,
                                               loginPlatform,
                                               gameSettings,
                                               chestDefinitionRepository);

        // The view is attached before ViewStarted because ViewStarted immediately calls GetView()
        // to show the first splash.
        _splashPresenter.AttachView(this);
        _splashPresenter.ViewStarted();
        SetDebugMode();
    }

    void SetDebugMode()
    {
        // Clears every click listener and hides the button, so no listener wired in the prefab can
        // fire. Nothing in this class adds one back.
        DebugButton.onClick.RemoveAllListeners();
        DebugButton.gameObject.SetActive(false);
    }

    void ShowDebugScreen()
    {
        UiManager.ShowScreen("DebugScreen");
        UiManager.HideDock();
        UiManager.HideTopBar();
        UiManager.HideGenericPopUp();
        CloseUI();
    }

    public void GoToMainScreen()
    {
        // Restores the background, dock and top bar for the main screen before switching.
        UiManager.ShowBackground();
        ShowDock();
        ShowTopBar();
        NextScreen("MainScreen");
    }

    public void GoToBattleScreen()
    {
        // Hides the shared background before switching, the opposite of what GoToMainScreen does.
        UiManager.HideBackground();
        NextScreen("BattleScreen");
    }

    public void ShowDock()
    {
        UiManager.ShowDock();
    }

    public void ShowTopBar()
    {
        UiManager.ShowTopBar();
    }

    public void ShowForceUpdatePopUp()
    {
        // The accept action only opens the store page. It neither hides this popup nor calls back
        // into the presenter.
        UiManager.ShowGenericPopUp(ForceUpdatePopUpTitleLocalizationTemplateKey, ForceUpdatePopUpBodyLocalizationTemplateKey, PopUpAcceptLocalizationTemplateKey, AcceptActionWhenForceUpadate());
    }

    public void ShowErrorPopUp()
    {
        // Accepting hides the popup and asks the presenter to run initialization again.
        UiManager.ShowGenericPopUp(ErrorPopUpTitleLocalizationTemplateKey, ErrorPopUpBodyLocalizationTemplateKey, PopUpAcceptLocalizationTemplateKey, AcceptActionWhenError());
    }

    public void ShowGarvotorSplash()
    {
        // The first splash passes true and plays its own fanfare. ShowApplicationSplash passes
        // false, which hides that splash again and plays a different sound, so calling the two in
        // that order swaps one presentation for the other.
        ShowGarvotorSplash(true, SoundsId.GarvotorFanfare);
    }

    public void ShowApplicationSplash()
    {
        ShowGarvotorSplash(false, SoundsId.SplashFanfare);
    }

    void ShowGarvotorSplash(bool show, SoundsId soundToPlay)
    {
        _soundFxManager.Play(soundToPlay);
        ShowGarvotorSplash(show);
    }

    void ShowGarvotorSplash(bool show)
    {
        // With show true, the canvas renders in camera space with the UI camera off and
        // SplashCamera on. With false, for example from ShowApplicationSplash, the canvas returns
        // to Overlay, _uiCamera is enabled, SplashCamera is disabled and GarvotorSplash is
        // deactivated.
        _uiCanvas.renderMode = show ? RenderMode.ScreenSpaceCamera : RenderMode.ScreenSpaceOverlay;
        _uiCamera.enabled = !show;
        SplashCamera.enabled = show;
        GarvotorSplash.SetActive(show);
    }

    void NextScreen(string nextScreen)
    {
        // Opens the target screen first and only then closes this screen through the base class
        // CloseUI.
        UiManager.ShowScreen(nextScreen);
        CloseUI();
    }

    UnityEngine.Events.UnityAction AcceptActionWhenError()
    {
        // Each popup gets a new delegate that captures this view and its presenter.
        return delegate
        {
            UiManager.HideGenericPopUp();
            _splashPresenter.AcceptActionWhenError();
        };
    }

    UnityEngine.Events.UnityAction AcceptActionWhenForceUpadate()
    {
        return delegate
        {
            DLog.Error("Configure store!");
            Application.OpenURL("market://details?id=com.garvotor.heroes");
        };
    }
}
