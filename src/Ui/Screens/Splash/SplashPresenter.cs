/*
 * Runs application startup behind the splash screen. ViewStarted shows the first splash, waits a
 * configured time, switches to the application splash and runs the initialization chain, held back
 * until a minimum splash time has passed. The chain verifies the version, logs in, stores the
 * login data in repositories, fetches the player collection with AI players and chest definitions,
 * then initializes notifications. On completion, a player on the first tutorial step is sent into
 * a single-player battle, and the battle screen opens once it is playing; anyone else gets the
 * main screen. A 403 client error shows a force-update popup; other failures show a retryable
 * error popup.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Exception;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Game.Deploy;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Splash;
using Assets.Scripts.Utils.Log;
using UniRx;
using Ui.Settings;
using Domain.Repository;
using Login;
using Domain.Model;
using Domain.Model.Ai;
using DeterministicSimulation;
using Assets.Scripts.Game.Fight.Strategy;
using Domain;

namespace Ui.Screens.Splash
{
    /// <summary>
    /// Listens to battle state only while the first tutorial battle starts: StartFirstBattle
    /// registers it and OnStateChanged removes it.
    /// </summary>
    public class SplashPresenter : BasePresenter<ISplashScreen>, StateChangeListener<BattleState>
    {
        readonly IUserRepository _userRepository;
        readonly IUnitDefinitionRepository _unitDefinitionRepository;
        readonly ISettingsRepository _settingsRepository;
        readonly ISpawnStrategyRepository _spawnStrategyRepository;
        readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
        readonly IPlayerRepository _playerRepository;
        readonly IEntityFactory _entityFactory;
        readonly IEventLogger _eventLogger;
        readonly IArenaRepository _arenaRepository;
        readonly IDeployStrategyResolver _deployStrategyResolver;
        readonly IUnitUpgradeDefinitionRepository _unitUpgradeDefinitionRepository;
        readonly IChestBoardRespository _chestBoardRepository;
        readonly IAiPlayerRepository _aiPlayerRepository;
        readonly IVersionRepository _versionRepository;
        readonly IUserCredentialsRepository _userCredentialsRepository;
        readonly IBattleStateMachine _battleStateMachine;
        readonly IBattleConnectionClient _battleConnectionClient;
        readonly Garvotor.Tutorial.ITutorialManager _tutorialManager;
        readonly Notification.INotificationInitializer _notificationInitializer;
        readonly Contexts _contexts;
        readonly ILoginPlatform _loginPlatform;
        readonly IGameSettings _gameSettings;
        readonly Assets.Scripts.Utils.CheatCodesInfo _cheatCodes;
        readonly IChestDefinitionRepository _chestDefinitionRepository;

        /// <summary>
        /// Only stores the dependencies; nothing runs until the view calls ViewStarted.
        /// </summary>
        public SplashPresenter(
            IUserRepository userRepository,
            IUnitDefinitionRepository unitDefinitionRepository,
            ISettingsRepository settingsRepository,
            ISpawnStrategyRepository spawnStrategyRepository,
            IPlayerUnitCollectionRepository playerUnitCollectionRepository,
            IPlayerRepository playerRepository,
            IEntityFactory entityFactory,
            IArenaRepository arenaRepository,
            IEventLogger eventLogger,
            IDeployStrategyResolver deployStrategyResolver,
            IUnitUpgradeDefinitionRepository unitUpgradeDefinitionRepository,
            IChestBoardRespository chestBoardRepository,
            IAiPlayerRepository aiPlayerRepository,
            IBattleStateMachine battleStateMachine,
            IBattleConnectionClient battleConnectionClient,
            Garvotor.Tutorial.ITutorialManager tutorialManager,
            IVersionRepository versionRepository,
            IUserCredentialsRepository userCredentialsRepository,
            Notification.INotificationInitializer notificationInitializer,
            Contexts contexts,
            ILoginPlatform loginPlatform,
            IGameSettings gameSettings,
            IChestDefinitionRepository chestDefinitionRepository
        )
        {
            _userRepository = userRepository;
            _unitDefinitionRepository = unitDefinitionRepository;
            _settingsRepository = settingsRepository;
            _spawnStrategyRepository = spawnStrategyRepository;
            _playerUnitCollectionRepository = playerUnitCollectionRepository;
            _playerRepository = playerRepository;
            _entityFactory = entityFactory;
            _eventLogger = eventLogger;
            _arenaRepository = arenaRepository;
            _deployStrategyResolver = deployStrategyResolver;
            _unitUpgradeDefinitionRepository = unitUpgradeDefinitionRepository;
            _chestBoardRepository = chestBoardRepository;
            _aiPlayerRepository = aiPlayerRepository;
            _versionRepository = versionRepository;
            _userCredentialsRepository = userCredentialsRepository;
            _battleStateMachine = battleStateMachine;
            _battleConnectionClient = battleConnectionClient;
            _tutorialManager = tutorialManager;
            _notificationInitializer = notificationInitializer;
            _contexts = contexts;
            _loginPlatform = loginPlatform;
            _gameSettings = gameSettings;
            _chestDefinitionRepository = chestDefinitionRepository;
        }

        public void ViewStarted()
        {
            // Both durations are in seconds, because Delay feeds them to TimeSpan.FromSeconds.
            double applicationSplashMinimumDuration = GetApplicationSplashMinimumDuration();
            double garvotorSplashDuration = GetGarvotorSplashDuration();

            ShowInitialScreen();
            
            // Trace with a 2 s first splash and a 3 s minimum. At 2 s the view switches to the
            // application splash and initialization is subscribed. If initialization takes 1 s,
            // Zip still waits for the 3 s timer, so completion fires at 5 s; a 4 s initialization
            // completes at 6 s. Emitted values are ignored, and only the error and completion
            // handlers act.
            Delay(garvotorSplashDuration).Do(_ => { GetView().ShowApplicationSplash(); })
                                        .SelectMany(ExecuteWithMinimumDuration(InitializeApplication(), applicationSplashMinimumDuration))
                                        .Subscribe(_ => { }, OnInitializationError, OnInitializationSequenceComplete);
        }

        /// <summary>
        /// A retry runs the initialization steps again, ending in the same error and completion
        /// handlers as the first run.
        /// </summary>
        public void AcceptActionWhenError()
        {
            // Unlike ViewStarted, this skips the splash switch and the minimum duration, so the
            // handlers run as soon as the chain finishes.
            InitializeApplication().Subscribe(_ => { }, OnInitializationError, OnInitializationSequenceComplete);
        }

        public void OnStateChanged(BattleState state)
        {
            // Only Playing triggers the switch. The listener is removed first, so the screen
            // change happens once even if Playing is reported again.
            if (state == BattleState.Playing)
            {
                _battleStateMachine.RemoveListener(this);
                GetView().GoToBattleScreen();
            }
        }

        IObservable<long> Delay(double seconds)
        {
            // Take(1) ends the otherwise endless Interval, so this emits a single tick after the
            // given seconds and then completes.
            return Observable.Interval(TimeSpan.FromSeconds(seconds))
                                          .Take(1);
        }

        IObservable<IPlayerUnitCollection> ExecuteWithMinimumDuration(IObservable<IPlayerUnitCollection> source, double duration)
        {
            // Zip pairs the first collection with the single timer tick. The result emits only
            // when both are ready, whichever is slower, and the timer value is discarded.
            return Observable.Zip(source, Delay(duration), (playerCollection, _) => playerCollection);
        }

        void ShowInitialScreen()
        {
            // Logs the splash event before the first splash is shown.
            _eventLogger.LogEvent(EventName.SplashScreen);
            GetView().ShowGarvotorSplash();
        }

        void InitializeNotifications()
        {
            _notificationInitializer.Initialize();
        }

        IObservable<IPlayerUnitCollection> InitializeApplication()
        {
            // Steps run strictly in order, and any error skips the rest and goes straight to the
            // subscriber's error handler. StoreLoginResult runs inside Do before the fetches are
            // subscribed, so the repositories already hold the login data when
            // FetchPlayerCollectionAndAiPlayers starts. Notifications are initialized only after
            // the fetches emit.
            return _versionRepository.VerifyVersion()
                                     .SelectMany(version => Login(version))
                                     .Do(StoreLoginResult)
                                     .SelectMany(loginInformation => FetchPlayerCollectionAndAiPlayers(loginInformation))
                                     .Do(_ => InitializeNotifications())
                                     .Do(_ => DLog.Info("Initialization finished!"));
        }

        IObservable<LoginSuccessResult> Login(ApiConfigurationVersion apiConfigurationVersion)
        {
            return _loginPlatform.Login(apiConfigurationVersion);
        }

        IObservable<IPlayerUnitCollection> FetchPlayerCollectionAndAiPlayers(LoginSuccessResult loginInformation)
        {
            // Zip subscribes to all three fetches, waits for one item from each, keeps only the
            // collection, and fails if any of them fails.
            var aiPlayers = _aiPlayerRepository.FetchPlayers();
            var playerCollection = _playerUnitCollectionRepository.FetchCollection(loginInformation.User);
            var chestDefinitions = _chestDefinitionRepository.FetchChestDefinitions();
            return Observable.Zip(playerCollection, aiPlayers, chestDefinitions, (collection, ai, chest) => collection);
        }

        void StoreLoginResult(LoginSuccessResult loginSuccessResult)
        {
            // Store order matters. Match settings are stored before SetSpawnStrategies, which
            // reads BattlefieldLength back from the settings repository, and unit definitions are
            // stored before it because the missile strategy receives that repository.
            AiSettings aiSettings = loginSuccessResult.AiSettings;
            User user = loginSuccessResult.User;

            _userRepository.store(user);
            StoreCredentials(user);
            _playerRepository.Store(loginSuccessResult.Player);
            _settingsRepository.StoreMatchSettings(loginSuccessResult.MatchSetting);
            _settingsRepository.StoreAiSettings(aiSettings);
            _unitDefinitionRepository.Store(loginSuccessResult.UnitDefinitions);
            _arenaRepository.Store(loginSuccessResult.Arenas);
            SetSpawnStrategies(loginSuccessResult.UnitDefinitions);
            _unitUpgradeDefinitionRepository.Store(loginSuccessResult.UnitUpgradeDefinitions);
            _chestBoardRepository.Store(loginSuccessResult.PlayerChestBoard);
            // The AI player is built last, from the player repository and match settings stored
            // above, and is stored under the code given in the AI settings.
            _aiPlayerRepository.Store(aiSettings.AiPlayerCode, BuildNormalAiPlayer(_entityFactory, loginSuccessResult.MatchSetting, aiSettings, _playerRepository));
        }

        void StoreCredentials(User user)
        {
            _userCredentialsRepository.Store(GetUserCredentials(user));
        }

        static IUserCredentials GetUserCredentials(User user)
        {
            // The credentials consist of the user id and token from the login result.
            return new DefaultUserCredentials(user.UserId, user.Token);
        }

        void OnInitializationSequenceComplete()
        {
            // A player still on the first tutorial step goes straight into a battle instead of the
            // main screen.
            if (_tutorialManager.IsInFirstTutorialStep())
            {
                StartFirstBattle();
            }
            else
            {
                GetView().GoToMainScreen();
            }
        }

        void SetSpawnStrategies(IEnumerable<UnitDefinition> unitDefinitions)
        {
            // Every strategy built here shares the battlefield length from the match settings
            // stored during login.
            fint battlefieldLength = _settingsRepository.GetMatchSettings().BattlefieldLength;
            UnitSpawnStrategy unitSpawnStrategy = new UnitSpawnStrategy(_entityFactory, battlefieldLength, _deployStrategyResolver);
            // Four fixed codes get dedicated strategies first. SetStrategy replaces whatever an
            // earlier run stored under them.
            _spawnStrategyRepository.SetStrategy("ITMA01", new MissileSpawnStrategy(_contexts.game, _unitDefinitionRepository, _entityFactory));
            _spawnStrategyRepository.SetStrategy("ITMA02", new FireSpawnStrategy(_entityFactory, battlefieldLength));
            _spawnStrategyRepository.SetStrategy("ITMA03", new OilSpawnStrategy(battlefieldLength));
            _spawnStrategyRepository.SetStrategy("ITMA04", new BombSpawnStrategy(_entityFactory, battlefieldLength));

            foreach (var unitDefinition in unitDefinitions)
            {
                // HasStrategy protects the four fixed codes: a definition coded ITMA02 keeps its
                // fire strategy, while any new code gets the one shared UnitSpawnStrategy. On a
                // retry, codes set by the earlier run keep their earlier instance.
                if (!_spawnStrategyRepository.HasStrategy(unitDefinition.Code))
                {
                    _spawnStrategyRepository.SetStrategy(unitDefinition.Code, unitSpawnStrategy);
                }
            }
        }

        void OnInitializationError(Exception exception)
        {
            // Every failure is logged before the popup is chosen.
            DLog.Exception(exception);

            if (IsInvalidVersionError(exception))
            {
                OnVerifyVersionError();
            }
            else
            {
                GetView().ShowErrorPopUp();
            }
        }

        void OnVerifyVersionError()
        {
            GetView().ShowForceUpdatePopUp();
        }

        bool IsInvalidVersionError(Exception exception)
        {
            // The exact type is compared, so a 403 from a subclass of ClientApplicationException
            // gets the generic error popup instead.
            return exception.GetType() == typeof(ClientApplicationException) && ((ClientApplicationException)exception).StatusCode == 403;
        }

        IAiPlayer BuildNormalAiPlayer(IEntityFactory entityFactory, MatchSetting matchSettings, AiSettings aiSettings,
            IPlayerRepository playerRepository)
        {
            // The AI receives the battlefield length and a SameAsPlayerHealthProvider over the
            // player repository.
            return new PeriodicAiPlayer(entityFactory, aiSettings, matchSettings.BattlefieldLength, new SameAsPlayerHealthProvider(playerRepository));
        }

        void StartFirstBattle()
        {
            // The connector type is set before FindBattle so the battle is found in single-player
            // mode. The listener then waits for Playing to switch screens.
            _battleConnectionClient.ConnectorType = ConnectorType.Singleplayer;
            _battleStateMachine.FindBattle();
            _battleStateMachine.AddListener(this);
        }

        double GetGarvotorSplashDuration()
        {
            return GetSplashDuration(_gameSettings.GetGarvotorSplashDuration());
        }

        double GetApplicationSplashMinimumDuration()
        {
            return GetSplashDuration(_gameSettings.GetApplicationSplashMinimumDuration());
        }

        double GetSplashDuration(double duration)
        {
            // Returns the configured value unchanged.
            return duration;
        }
    }
}
