/*
 * Builds and hands out the application's shared repositories, services, mappers and Unity objects
 * through the IApplicationComponent getters. The constructor wraps each factory method of the four
 * modules in a ScopedImmediateProvider or ScopedLazyProvider and stores it in a field. Each getter
 * returns its field's Provide() result. Factories that need other objects call this class's own
 * getters inside their delegates, so a dependency comes from the same provider its public getter
 * uses. Those delegates read fields only when they run, so the order of assignments in the
 * constructor matters for any delegate that runs before construction ends.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Data.Mapper;
using Data.Model.Responses;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Game.Battle.TestServer;
using Assets.Scripts.Game.Deploy;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Injection;
using Assets.Scripts.Localization;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Mappers;
using Assets.Scripts.Utils;
using Garvotor;
using Injection.Module;
using Ui.Settings;
using Domain.Mapper;
using Domain.Repository;
using Data.Mapper;
using Sound;
using Domain.Service;
using Login;
using Notification;
using Garvotor.Tutorial;
using Game.Battle.Connection;
using Utils;

namespace Injection.Components
{
    /// <summary>
    /// Every getter here maps to exactly one provider field except GetUserMapper, which creates a
    /// new object on each call.
    /// </summary>
    public class ApplicationComponent : IApplicationComponent
    {
        private readonly IProvider<IUnitDefinitionRepository> _unitRepositoryProvider;
        private readonly IProvider<IUnitUpgradeDefinitionRepository> _unitUpgradeDefinitionRepositoryProvider;
        private readonly IProvider<ApplicationContext> _applicationContextProvider;
        private readonly IProvider<ITurboRestClient> _turboRestClientProvider;
        private readonly IProvider<IPoolRepository<UnityEngine.GameObject>> _poolRepositoryProvider;
        private readonly IProvider<IQuestionRepository> _questionRepositoryProvider;
        private readonly IProvider<IEntityFactory> _entityFactoryProvider;
        private readonly IProvider<IUIManager> _uiManagerProvider;
        private readonly IProvider<UnityEngine.Canvas> _canvasProvider;
        private readonly IProvider<UnitDefinitionMapper> _unitDefinitionMapperProvider;
        private readonly IProvider<CardMapper> _cardMapperProvider;
        private readonly IProvider<ILoginRepository> _loginProvider;
        private readonly IProvider<IChestBoardRespository> _chestRepoProvider;
        private readonly IProvider<IUserRepository> _userProvider;
        private readonly IProvider<ISettingsRepository> _settingProvider;
        private readonly IProvider<ISpawnStrategyRepository> _spawnStrategyRepositoryProvider;
        private readonly IProvider<BattleConnectionClient> _battleClientProvider;
        private readonly IProvider<BattleStateMachine> _battleStateMachineProvider;
        private readonly IProvider<QuestionMapper> _questionMapperProvider;
        private readonly IProvider<Contexts> _contextsProvider;
        private readonly IProvider<IPlayerUnitCollectionRepository> _unitCollectionProvider;
        private readonly IProvider<IMatchOverRepository> _matchOverRepositoryProvider;
        private readonly IProvider<IPlayerRepository> _playerProvider;
        private readonly IProvider<IArenaRepository> _arenaProvider;
        private readonly IProvider<IEventLogger> _eventLoggerProvider;
        private readonly IProvider<IDebugRepository> _debugProvider;
        private readonly IProvider<IBattleClientBehavior> _battleClientBehaviorProvider;
        private readonly IProvider<PlayerUnitCollectionResponseToPlayerUnitCollectionMapper> _playerUnitCollectionMapperProvider;
        private readonly IProvider<UnitToPlayerUnitResponseMapper> _unitToPlayerUnitModelMapperProvider;
        private readonly IProvider<UnitSlotToUnitSlotResponseMapper> _unitToUnitSlotModelMapperProvider;
        private readonly IProvider<UpgradeResponseToUnitUpgradeResultMapper> _upgradeResponseToUnitUpgradeResultMapperProvider;
        private readonly IProvider<ChestRewardResponseToChestRewardMapper> _chestRewardResponseToChestRewardMapperProvider;
        private readonly IProvider<ChestOpenRewardResponseToChestOpenRewardMapper> _chestOpenRewardResponseToChestOpenRewardMapperProvider;
        private readonly IProvider<IFindOpponentRepository> _findOpponentRepositoryProvider;
        private readonly IProvider<DeckToUpdateDeckRequestMapper> _deckToUpdateDeckRequestMapperProvider;
        private readonly IProvider<MatchMakingResultModelToMatchMakingResultMapper> _matchmakingMapper;
        private readonly IProvider<PlayerUnitCollectionToPlayerUnitCollectionResponseMapper> _playerUnitCollectionToPlayerUnitCollectionModelMapperProvider;
        private readonly IProvider<ScriptedAiPlayerMapper> _scriptedAiPlayerMapperProvider;
        private readonly IProvider<IAiPlayerRepository> _aiPlayerRepositoryProvider;
        private readonly IProvider<PlayerProgressMapper> _playerProgressMapperProvider;
        private readonly IProvider<UpdateRatingModelToRatingUpdateResultMapper> _updateRatingModelToRatingUpdateResultMapperProvider;
        private readonly IProvider<PlayerModelMapper> _playerModelMapperProvider;
        private readonly IProvider<IBattleTestServer> _battleTestServerProvider;
        private readonly IProvider<IDeployStrategyResolver> _deployStrategyResolver;
        private readonly IProvider<ILocalizationManager> _localizationManagerProvider;
        private readonly IProvider<IGameSettings> _gameSettingsProvider;
        private readonly IProvider<ITutorialManager> _tutorialManager;
        private readonly IProvider<UIHighlightView> _uiHighlightProvider;
        private readonly IProvider<GameObjectHighlightView> _gameObjectHighlightProvider;
        private readonly IProvider<IVersionRepository> _versionRepositoryProvider;
        private readonly IProvider<ISoundManager> _soundFxManagerProvider;
        /// <summary>
        /// A second ISoundManager provider, separate from _soundFxManagerProvider even though both
        /// are built by the same module call. This lets GetSoundFxManager and GetMusicManager hand
        /// out objects from different providers.
        /// </summary>
        private readonly IProvider<ISoundManager> _musicManagerProvider;
        private readonly IProvider<INotificationManager> _notificationManagerProvider;
        private readonly IProvider<INotificationInitializer> _notificationInitializerProvider;
        private readonly IProvider<IIapService> _iapServiceProvider;
        private readonly IProvider<IShopService> _shopServiceProvider;
        private readonly IProvider<IShopRepository> _shopRepositoryProvider;
        private readonly IProvider<IChestService> _chestServiceProvider;
        private readonly IProvider<IChestDefinitionRepository> _chestDefinitionRepositoryProvider;
        private readonly IProvider<IUserPreferencesRepository> _userPreferencesRepositoryProvider;
        private readonly IProvider<ApplicationProxy> _applicationProxy;
        private readonly IProvider<IItemGranterService> _itemGranterServiceProvider;
        private readonly IProvider<IUserCredentialsRepository> _userCredentialsRepositoryProvider;
        private IProvider<ISoundConfigRepository> _soundConfigRepository;
        private readonly IProvider<ILoginPlatform> _loginPlatform;
        private readonly IProvider<Sound.AudioManager> _audioManager;
        private readonly IProvider<UnityEngine.Camera> _uiCameraProvider;

        /// <summary>
        /// The four modules are captured by the delegates and method groups below, so they stay
        /// referenced for as long as this component lives. A delegate that calls a getter reads
        /// that getter's field when the delegate runs, not when it is created. If a provider runs
        /// its delegate before a field it reads has been assigned further down, the getter
        /// dereferences null and throws.
        /// </summary>
        public ApplicationComponent(ApplicationModule applicationModule, MapperModule mapperModule, LocalizationModule localizationModule, UiModule uiModule)
        {
            // Has no dependencies, so it can be built before the two mappers that depend on it.
            // The chain is GetUpdateRatingModelToRatingUpdateResultMapper → GetPlayerModelMapper →
            // GetPlayerProgressMapper, and each link is assigned just above its user.
            _playerProgressMapperProvider = new ScopedImmediateProvider<PlayerProgressMapper>(mapperModule.ProvidePlayerProgressMapper);
            // Reads _playerProgressMapperProvider, which is assigned on the line above, so this
            // works even if the provider runs the delegate at once.
            _playerModelMapperProvider = new ScopedImmediateProvider<PlayerModelMapper>(() => mapperModule.ProvidePlayerModelMapper(GetPlayerProgressMapper()));
            // Reads _playerModelMapperProvider, assigned just above. In turn it feeds
            // _matchOverRepositoryProvider, which is assigned later and so also finds its
            // dependency ready.
            _updateRatingModelToRatingUpdateResultMapperProvider = new ScopedImmediateProvider<UpdateRatingModelToRatingUpdateResultMapper>(() => mapperModule.ProvideUpdateRatingModelToRatingUpdateResultMapper(GetPlayerModelMapper()));
            // The unit definition repository is passed to several mappers below (unit collection,
            // upgrade result, chest reward, scripted AI player) and to the shop repository
            // factory. All of them obtain it through GetUnitDefinitionRepository.
            _unitRepositoryProvider = new ScopedLazyProvider<IUnitDefinitionRepository>(
                applicationModule.ProvideUnitDefinitionRepository);
            _applicationContextProvider = new ScopedImmediateProvider<ApplicationContext>(
                applicationModule.ProvideApplicationContext);
            // The REST client is the shared dependency of most repositories below. It is assigned
            // early, so later delegates that call GetRestClient during construction find the field
            // set.
            _turboRestClientProvider =
                new ScopedImmediateProvider<ITurboRestClient>(
                    applicationModule.ProvideTurboRestClient);

            _unitDefinitionMapperProvider =
                new ScopedLazyProvider<UnitDefinitionMapper>(mapperModule.ProvideUnitDefinitionMapper);

            _cardMapperProvider =
                new ScopedLazyProvider<CardMapper>(mapperModule.ProvideCardMapper);

            // GetUserMapper creates a new UserMapper on every call instead of going through a
            // provider. The UserMapper passed to the login repository is therefore a different
            // object from the one passed to the user repository.
            _loginProvider = new ScopedLazyProvider<ILoginRepository>(
                () => applicationModule.ProvideLoginRepository
                (
                    GetRestClient(),
                    GetUserMapper(),
                    GetPlayerModelMapper(),
                    GetUnitDefinitionRepository()
                    ));

            // The delegate reads _chestOpenRewardResponseToChestOpenRewardMapperProvider, which is
            // assigned later in this constructor. This provider must therefore not run its
            // delegate until construction has finished.
            _chestRepoProvider = new ScopedLazyProvider<IChestBoardRespository>(
                () => applicationModule.ProvideChestBoardRepository(GetRestClient(), GetChestOpenRewardResponseToChestOpenRewardMapper()));
            // Gets its own new UserMapper from GetUserMapper, separate from the login repository's
            // instance.
            _userProvider = new ScopedLazyProvider<IUserRepository>(() => applicationModule.ProvideUserRepository(GetRestClient(), GetUserMapper()));
            _settingProvider = new ScopedLazyProvider<ISettingsRepository>(applicationModule.ProvideSettingRepository);

            _poolRepositoryProvider =
                new ScopedLazyProvider<IPoolRepository<UnityEngine.GameObject>>(applicationModule.ProvidePoolRepository);
            _spawnStrategyRepositoryProvider =
                new ScopedLazyProvider<ISpawnStrategyRepository>(applicationModule.ProvideSpawnStrategyRepository);
            // The localization manager here comes straight from localizationModule, not from
            // GetLocalizationManager, so it does not pass through _localizationManagerProvider.
            // The delegate also reads _questionMapperProvider, which is assigned further down.
            _questionRepositoryProvider =
                new ScopedLazyProvider<IQuestionRepository>(
                    () => applicationModule.ProvideQuestionRepository(GetRestClient(),
                        GetQuestionMapper(), localizationModule.ProvideLocalizationManager()));
            _battleClientProvider =
                new ScopedLazyProvider<BattleConnectionClient>(
                    applicationModule.ProvideBattleClient);
            // Assigned before _findOpponentRepositoryProvider because that provider's delegate
            // reads this field through GetMatchmakingMapper.
            _matchmakingMapper =
                new ScopedImmediateProvider<MatchMakingResultModelToMatchMakingResultMapper>(mapperModule.ProvideMatchmakingMapper);
            // Both fields its delegate reads, the REST client and matchmaking mapper providers,
            // are assigned above. Calling the delegate at once would therefore not hit a null
            // field.
            _findOpponentRepositoryProvider =
                new ScopedImmediateProvider<IFindOpponentRepository>(
                    () => applicationModule.ProvideFindOpponentRepository(GetRestClient(),
                        GetMatchmakingMapper()));
            // Pulls together seven dependencies. Two of them, _entityFactoryProvider and
            // _versionRepositoryProvider, are assigned later in the constructor, so the state
            // machine can only be built after construction completes.
            _battleStateMachineProvider = new ScopedLazyProvider<BattleStateMachine>(() =>
                applicationModule.ProvideBattleStateMachine(GetBattleClient(), GetEntityFactory(), GetUserRepository(),
                    GetFindOpponentRepository(), GetSettingRepository(), GetVersionRepository(), GetQuestionRepository()));
            _questionMapperProvider = new ScopedLazyProvider<QuestionMapper>(mapperModule.ProvideQuestionMapper);
            // All four mapper providers this delegate reads (unit collection response, unit
            // collection model, upgrade result and deck request) are assigned further down. The
            // repository must therefore be requested only after the constructor returns.
            _unitCollectionProvider = new ScopedLazyProvider<IPlayerUnitCollectionRepository>(
                () => applicationModule.ProvideUnitCollectionRepository(GetRestClient(),
                    GetPlayerUnitCollectionModelToPlayerUnitCollectionMapper(),
                    GetPlayerUnitCollectionToPlayerUnitCollectionModelMapper(),
                    GetUpgradeResponseToUnitUpgradeResultMapper(),
                    GetDeckToUpdateDeckRequestMapper()));
            // Assigned before _entityFactoryProvider, whose delegate passes GetContexts() to the
            // entity factory.
            _contextsProvider = new ScopedLazyProvider<Contexts>(applicationModule.ProvideContexts);

            _entityFactoryProvider = new ScopedLazyProvider<IEntityFactory>
                (() => applicationModule.ProvideEntityFactory(GetContexts()));
            // Passed as a method group, so the resolver's factory needs no other object from this
            // component.
            _deployStrategyResolver = new ScopedLazyProvider<IDeployStrategyResolver>(applicationModule.ProvideDeployStrategyResolver);

            // Every getter this delegate calls reads a field assigned above: the REST client, the
            // rating update mapper and the player model mapper. Its order relative to them must be
            // kept if the provider runs the delegate at once.
            _matchOverRepositoryProvider = new ScopedImmediateProvider<IMatchOverRepository>(
                () => applicationModule.ProvideMatchOverRepository(GetRestClient(), GetUpdateRatingModelToRatingUpdateResultMapper(), GetPlayerModelMapper()));
            _playerProvider = new ScopedLazyProvider<IPlayerRepository>(
                () => applicationModule.ProvidePlayerRepository());

            _arenaProvider = new ScopedLazyProvider<IArenaRepository>(
                () => applicationModule.ProvideArenaRepository());

            // Built by ProvideAmplitudeEventLogger and exposed through GetAmplitudeEventLogger.
            // The field and getter names differ from the factory name, but it is the same object.
            _eventLoggerProvider = new ScopedLazyProvider<IEventLogger>(
                () => applicationModule.ProvideAmplitudeEventLogger());

            // Only reads _applicationContextProvider, which is assigned near the top of the
            // constructor.
            _battleTestServerProvider = new ScopedImmediateProvider<IBattleTestServer>(
                () => applicationModule.ProvideBattleTestServer(GetApplicationContext()));

            // Reads the REST client and user repository providers, both assigned earlier.
            _debugProvider = new ScopedImmediateProvider<IDebugRepository>(
                () => applicationModule.ProvideDebugRepository(GetRestClient(), GetUserRepository()));
            

            // Depends only on the unit definition repository. Through
            // GetPlayerUnitCollectionModelToPlayerUnitCollectionMapper it feeds both the unit
            // collection repository and the chest open reward mapper.
            _playerUnitCollectionMapperProvider =
                new ScopedLazyProvider<PlayerUnitCollectionResponseToPlayerUnitCollectionMapper>(
                    () => mapperModule.ProvideUnitCollectionMapper(GetUnitDefinitionRepository()));

            _unitToPlayerUnitModelMapperProvider =
                new ScopedImmediateProvider<UnitToPlayerUnitResponseMapper>(
                    () => mapperModule.ProvideUnitToPlayerUnitModelMapper());

            _unitToUnitSlotModelMapperProvider =
                new ScopedImmediateProvider<UnitSlotToUnitSlotResponseMapper>(
                    () => mapperModule.ProvideUnitSlotToUnitSlotModelMapper());

            // Combines the unit definition repository, player repository and player progress
            // mapper. All three are assigned above, though the provider is lazy anyway.
            _upgradeResponseToUnitUpgradeResultMapperProvider = new ScopedLazyProvider
                <UpgradeResponseToUnitUpgradeResultMapper>(
                    () => mapperModule.ProvideUpgradeResponseToUnitMapper(GetUnitDefinitionRepository(),
                        GetPlayerRepository(), GetPlayerProgressMapper()));

            // Reads _chestRewardResponseToChestRewardMapperProvider, which is assigned on the next
            // statement. Swapping it with an immediate provider would fail on that null field.
            _chestOpenRewardResponseToChestOpenRewardMapperProvider = new ScopedLazyProvider
                <ChestOpenRewardResponseToChestOpenRewardMapper>(() =>
                    mapperModule.ProvideChestOpenRewardResponseToChestOpenRewardMapper(
                        GetPlayerUnitCollectionModelToPlayerUnitCollectionMapper(),
                        GetChestRewardResponseToChestRewardMapper()));

            _chestRewardResponseToChestRewardMapperProvider = new ScopedLazyProvider
                <ChestRewardResponseToChestRewardMapper>(() =>
                    mapperModule.ProvideChestRewardResponseToChestRewardMapper(GetUnitDefinitionRepository()));

            // Consumed only through GetDeckToUpdateDeckRequestMapper, which the unit collection
            // repository's delegate calls.
            _deckToUpdateDeckRequestMapperProvider = new ScopedImmediateProvider
                <DeckToUpdateDeckRequestMapper>(
                    mapperModule.ProvideDeckToUpdateDeckRequestMapper);

            _unitUpgradeDefinitionRepositoryProvider =
                new ScopedLazyProvider<IUnitUpgradeDefinitionRepository>(applicationModule.ProvideUnitUpgradeDefinitionRepository);

            // Combines the two response mappers assigned just above: unit to player unit, and unit
            // slot to unit slot.
            _playerUnitCollectionToPlayerUnitCollectionModelMapperProvider = new ScopedLazyProvider
                <PlayerUnitCollectionToPlayerUnitCollectionResponseMapper>(
                    () => mapperModule.ProvidePlayerUnitCollectionToPlayerUnitCollectionModelMapper(
                            GetUnitToPlayerUnitModelMapper(), GetUnitSlotToUnitSlotModelMapper()));
            // Canvas and UI manager are both built from the application context. Neither factory
            // reads any other field of this component.
            _canvasProvider =
                new ScopedLazyProvider<UnityEngine.Canvas>(
                    () => uiModule.ProvideCanvas(GetApplicationContext()));
            _uiManagerProvider =
                new ScopedLazyProvider<IUIManager>(
                    () => uiModule.ProvideUiManager(GetApplicationContext()));
            // This is the provider behind GetLocalizationManager. The notification manager and
            // notification initializer take their manager from here, unlike the question
            // repository, which asks the module directly.
            _localizationManagerProvider = new ScopedImmediateProvider<ILocalizationManager>(
                () => localizationModule.ProvideLocalizationManager());
            _gameSettingsProvider = new ScopedImmediateProvider<IGameSettings>(
                () => applicationModule.ProvideGameSettings(GetApplicationContext()));
            _scriptedAiPlayerMapperProvider = new ScopedLazyProvider<ScriptedAiPlayerMapper>(() =>
                mapperModule.ProvideScriptedAiPlayerMapper(GetUnitDefinitionRepository(), GetUnitUpgradeDefinitionRepository()
                    ));
            // Reads _soundConfigRepository, which is assigned further down. Requesting the sound
            // FX manager before construction reaches that assignment would fail.
            _soundFxManagerProvider =
                new ScopedLazyProvider<ISoundManager>(
                    () => applicationModule.ProvideSoundManager(GetSoundConfigRepository()));
            // Same factory call and argument as _soundFxManagerProvider, but held in its own
            // provider, so the music manager is requested independently of the FX manager.
            _musicManagerProvider =
                new ScopedLazyProvider<ISoundManager>(
                    () => applicationModule.ProvideSoundManager(GetSoundConfigRepository()));
            _uiHighlightProvider =
                new ScopedImmediateProvider<UIHighlightView>(applicationModule.ProvideUIHightLight);
            _gameObjectHighlightProvider =
                new ScopedImmediateProvider<GameObjectHighlightView>(applicationModule.ProvideGameObjectHightLight);
            // Reads _scriptedAiPlayerMapperProvider, which is assigned above. That mapper in turn
            // needs the unit definition and unit upgrade definition repositories.
            _aiPlayerRepositoryProvider =
                new ScopedLazyProvider<IAiPlayerRepository>(() => applicationModule.ProvideAiPlayerRepository(GetRestClient(), GetScriptedAiPlayerMapper()));
            // Takes five repositories: chest board, player, unit collection, settings and user.
            // Through them it depends transitively on the REST client and several mappers.
            _tutorialManager =
                new ScopedLazyProvider<ITutorialManager>(() => applicationModule.ProvideTutorialManager(GetChestBoardRepository(), GetPlayerRepository(), GetPlayerUnitCollectionRepository(), GetSettingRepository(), GetUserRepository()));
            // The state machine delegate reads this provider, which is assigned here, after
            // _battleStateMachineProvider. That works only because the state machine is built
            // lazily.
            _versionRepositoryProvider =
                new ScopedImmediateProvider<IVersionRepository>(() => applicationModule.ProvideVersionRepository(GetRestClient()));
            _battleClientBehaviorProvider = new ScopedLazyProvider<IBattleClientBehavior>(
                applicationModule.ProvideBattleClientBehavior);
            _userPreferencesRepositoryProvider = new ScopedImmediateProvider<IUserPreferencesRepository>(
                applicationModule.ProvideUserPreferencesRepository);
            // Reads the localization manager and user preferences providers, both assigned above,
            // so construction order is satisfied for an immediate provider.
            _notificationManagerProvider = new ScopedImmediateProvider<INotificationManager>(
                () => applicationModule.ProvideNotificationManager(GetLocalizationManager(), GetUserPreferencesRepository()));
            // Receives the notification manager from GetNotificationManager, so the initializer
            // and the public getter share the same provider.
            _notificationInitializerProvider = new ScopedLazyProvider<INotificationInitializer>(() =>
                applicationModule.ProvideNotificationInitializer
                    (
                        GetLocalizationManager(), 
                        GetChestBoardRepository(),
                        GetNotificationManager()));
            _userCredentialsRepositoryProvider = new ScopedImmediateProvider<IUserCredentialsRepository>(
                () => applicationModule.ProvideUserCredentialsRepository(GetRestClient()));
            _applicationProxy = new ScopedImmediateProvider<ApplicationProxy>(
                                () => applicationModule.ProvideApplicationProxy());

            _iapServiceProvider =
                new ScopedImmediateProvider<IIapService>(applicationModule.ProvideIapService);

            _itemGranterServiceProvider = new ScopedLazyProvider<IItemGranterService>(() =>
                applicationModule.ProvideItemGranterService(GetPlayerRepository(),
                    GetPlayerUnitCollectionRepository(),
                    GetChestBoardRepository()));

            // Fetches the unit definition repository once into a local so it can be passed to the
            // chest reward mapper factory. The purchase, chest reward and coin reward mappers are
            // created here by mapperModule directly. They are not taken from this component's
            // fields, so this chest reward mapper is separate from
            // _chestRewardResponseToChestRewardMapperProvider.
            _shopRepositoryProvider = new ScopedImmediateProvider<IShopRepository>(() =>
            {
                IUnitDefinitionRepository unitDefinitionRepository = GetUnitDefinitionRepository();
                return applicationModule.ProvideShopRepository(GetRestClient(),
                    GetUserRepository(),
                    mapperModule.ProvidePurchaseMapper(
                        mapperModule.ProvideChestRewardResponseToChestRewardMapper(unitDefinitionRepository),
                        mapperModule.ProvideCoinRewardResponseToCoinRewardMapper())
                );
            });

            // Combines the IAP service, shop repository, player repository, item granter, unit
            // collection repository and user repository. The shop service depends on nearly every
            // purchase-related object, so it is best requested after startup wiring is done.
            _shopServiceProvider = new ScopedLazyProvider<IShopService>(() =>
                applicationModule.ProvideShopService(GetIapService(), GetShopRepository(), GetPlayerRepository(),
                        GetItemGranterService(), GetPlayerUnitCollectionRepository(), GetUserRepository()));

            // The chest definition mapper is built inline by mapperModule and passed straight to
            // the repository. No field or getter exposes it.
            _chestDefinitionRepositoryProvider = new ScopedImmediateProvider<IChestDefinitionRepository>(() =>
                applicationModule.ProvideChestRepository(GetRestClient(),
                                    mapperModule.ProvideChestDefinitionMapper()
                ));

            // The chest service's only dependency is the chest definition repository provider
            // assigned just above.
            _chestServiceProvider = new ScopedLazyProvider<IChestService>(() =>
                applicationModule.ProvideChestService(GetChestDefinitionRepository()));

            // Assigned after both sound manager providers that read it. Their delegates find it
            // set only because they do not run before this point.
            _soundConfigRepository = new ScopedImmediateProvider<ISoundConfigRepository>(() =>
                                    applicationModule.ProvideSoundConfigRepository());

            // Reads the user credentials provider and the login provider, both assigned earlier.
            // The login provider's own delegate reads only fields assigned before it.
            _loginPlatform = new ScopedImmediateProvider<ILoginPlatform>
                                (() => applicationModule.ProvideLoginPlatform(GetUserCredentialsRepository(), GetLoginRepository()));

            // Worked trace: if this provider runs its delegate at once, it calls
            // GetSoundFxManager. That call makes _soundFxManagerProvider run
            // ProvideSoundManager(GetSoundConfigRepository()), which reads _soundConfigRepository,
            // set on the statement just above. Moving this assignment before that one would break
            // that path.
            _audioManager = new ScopedImmediateProvider<Sound.AudioManager>
                                (() => applicationModule.ProvideAudioManager(GetUserPreferencesRepository(), GetSoundFxManager(), GetMusicManager()));

            // Uses no other field, so its position in the constructor does not matter.
            _uiCameraProvider = new ScopedImmediateProvider<UnityEngine.Camera>
                                (() => applicationModule.ProvideUiCamera());
        }

        public IItemGranterService GetItemGranterService()
        {
            return _itemGranterServiceProvider.Provide();
        }

        public IChestDefinitionRepository GetChestDefinitionRepository()
        {
            return _chestDefinitionRepositoryProvider.Provide();
        }
        public IShopRepository GetShopRepository()
        {
            return _shopRepositoryProvider.Provide();
        }

        /// <summary>
        /// Returned as IMapper&lt;PlayerProgressResponse, PlayerProgress&gt;, so callers inside
        /// this class see only the mapping interface, not PlayerProgressMapper's own members.
        /// </summary>
        private IMapper<PlayerProgressResponse, PlayerProgress> GetPlayerProgressMapper()
        {
            return _playerProgressMapperProvider.Provide();
        }
        public ILocalizationManager GetLocalizationManager()
        {
            return _localizationManagerProvider.Provide();
        }
        public IGameSettings GetGameSettings()
        {
            return _gameSettingsProvider.Provide();
        }
        /// <summary>
        /// Exposes the matchmaking mapper as its IMapper interface. The find opponent repository
        /// receives it through this method.
        /// </summary>
        public IMapper<MatchmakingResponse, MatchmakingResult> GetMatchmakingMapper()
        {
            return _matchmakingMapper.Provide();
        }
        public IFindOpponentRepository GetFindOpponentRepository()
        {
            return _findOpponentRepositoryProvider.Provide();
        }
        
        public UnityEngine.Camera GetUiCamera()
        {
            return _uiCameraProvider.Provide();
        }

        public IUnitDefinitionRepository GetUnitDefinitionRepository()
        {
            return _unitRepositoryProvider.Provide();
        }

        public ILoginRepository GetLoginRepository()
        {
             return _loginProvider.Provide();
        }

        public IChestBoardRespository GetChestBoardRepository()
        {
            return _chestRepoProvider.Provide();
        }

        public IPoolRepository<UnityEngine.GameObject> GetPoolRepository()
        {
            return _poolRepositoryProvider.Provide();
        }


        public ISpawnStrategyRepository GetSpawnStrategyRepository()
        {
            return _spawnStrategyRepositoryProvider.Provide();
        }

        public IQuestionRepository GetQuestionRepository()
        {
            return _questionRepositoryProvider.Provide();
        }


        public IEntityFactory GetEntityFactory()
        {
            return _entityFactoryProvider.Provide();
        }
        public ITurboRestClient GetRestClient()
        {
            return _turboRestClientProvider.Provide();
        }

        public IAiPlayerRepository GetAiPlayerRepository()
        {
            return _aiPlayerRepositoryProvider.Provide();
        }

        public ScriptedAiPlayerMapper GetScriptedAiPlayerMapper()
        {
            return _scriptedAiPlayerMapperProvider.Provide();
        }

        private ApplicationContext GetApplicationContext()
        {
            return _applicationContextProvider.Provide();
        }

        private UnitDefinitionMapper GetUnitDefinitionMapper()
        {
            return _unitDefinitionMapperProvider.Provide();
        }

        private QuestionMapper GetQuestionMapper()
        {
            return _questionMapperProvider.Provide();
        }

        public Contexts GetContexts()
        {
            return _contextsProvider.Provide();
        }

        public CardMapper GetCardMapper()
        {
            return _cardMapperProvider.Provide();
        }

        public IUserRepository GetUserRepository()
        {
            return _userProvider.Provide();
        }
        public ISettingsRepository GetSettingRepository()
        {
            return _settingProvider.Provide();
        }

        public UnityEngine.Canvas GetCanvas()
        {
            return _canvasProvider.Provide();
        }

        public IUIManager GetUIManager()
        {
            return _uiManagerProvider.Provide();
        }

        public IPlayerUnitCollectionRepository GetPlayerUnitCollectionRepository()
        {
            return _unitCollectionProvider.Provide();
        }

        public IMatchOverRepository GetMatchOverRepository()
        {
            return _matchOverRepositoryProvider.Provide();
        }

        public IPlayerRepository GetPlayerRepository()
        {
            return _playerProvider.Provide();
        }

        public IEventLogger GetAmplitudeEventLogger()
        {
            return _eventLoggerProvider.Provide();
        }

        public IArenaRepository GetArenaRepository()
        {
            return _arenaProvider.Provide();
        }

        public BattleConnectionClient GetBattleClient()
        {
            return _battleClientProvider.Provide();
        }

        public BattleStateMachine GetBattleStateMachine()
        {
            return _battleStateMachineProvider.Provide();
        }

        /// <summary>
        /// Named differently from its field. It returns the battle test server built from the
        /// application context.
        /// </summary>
        public IBattleTestServer GetLocalServerBehavior()
        {
            return _battleTestServerProvider.Provide();
        }
        /// <summary>
        /// Returns the resolver held in _deployStrategyResolver.
        /// </summary>
        public IDeployStrategyResolver GetDeplyStrategyResolver()
        {
            return _deployStrategyResolver.Provide();
        }
        public IDebugRepository GetDebugRepository()
        {
            return _debugProvider.Provide();
        }

        /// <summary>
        /// The method name says "Model to" but it returns the response-to-collection mapper held in
        /// _playerUnitCollectionMapperProvider.
        /// </summary>
        private PlayerUnitCollectionResponseToPlayerUnitCollectionMapper GetPlayerUnitCollectionModelToPlayerUnitCollectionMapper()
        {
            return _playerUnitCollectionMapperProvider.Provide();
        }

        /// <summary>
        /// The reverse of the mapper above. It is built from the unit and unit slot mappers.
        /// </summary>
        private PlayerUnitCollectionToPlayerUnitCollectionResponseMapper GetPlayerUnitCollectionToPlayerUnitCollectionModelMapper()
        {
            return _playerUnitCollectionToPlayerUnitCollectionModelMapperProvider.Provide();
        }

        private UnitToPlayerUnitResponseMapper GetUnitToPlayerUnitModelMapper()
        {
            return _unitToPlayerUnitModelMapperProvider.Provide();
        }

        private UnitSlotToUnitSlotResponseMapper GetUnitSlotToUnitSlotModelMapper()
        {
            return _unitToUnitSlotModelMapperProvider.Provide();
        }

        private UpgradeResponseToUnitUpgradeResultMapper GetUpgradeResponseToUnitUpgradeResultMapper()
        {
            return _upgradeResponseToUnitUpgradeResultMapperProvider.Provide();
        }

        private ChestOpenRewardResponseToChestOpenRewardMapper GetChestOpenRewardResponseToChestOpenRewardMapper()
        {
            return _chestOpenRewardResponseToChestOpenRewardMapperProvider.Provide();
        }

        private ChestRewardResponseToChestRewardMapper GetChestRewardResponseToChestRewardMapper()
        {
            return _chestRewardResponseToChestRewardMapperProvider.Provide();
        }

        private DeckToUpdateDeckRequestMapper GetDeckToUpdateDeckRequestMapper()
        {
            return _deckToUpdateDeckRequestMapperProvider.Provide();
        }

        private PlayerModelMapper GetPlayerModelMapper()
        {
            return _playerModelMapperProvider.Provide();
        }

        private UpdateRatingModelToRatingUpdateResultMapper GetUpdateRatingModelToRatingUpdateResultMapper()
        {
            return _updateRatingModelToRatingUpdateResultMapperProvider.Provide();
        }

        public IUnitUpgradeDefinitionRepository GetUnitUpgradeDefinitionRepository()
        {
            return _unitUpgradeDefinitionRepositoryProvider.Provide();
        }
        /// <summary>
        /// No provider backs this getter: every call returns a fresh UserMapper, so the login
        /// repository and user repository each hold their own instance.
        /// </summary>
        public UserMapper GetUserMapper()
        {
            return new UserMapper();
        }
        /// <summary>
        /// FX and music managers come from two providers that call the same factory. The audio
        /// manager receives both through this method and GetMusicManager.
        /// </summary>
        public ISoundManager GetSoundFxManager()
        {
            return _soundFxManagerProvider.Provide();
        }
        public ISoundManager GetMusicManager()
        {
            return _musicManagerProvider.Provide();
        }
        public UIHighlightView GetUIHighlightView()
        {
            return _uiHighlightProvider.Provide();
        }
        public GameObjectHighlightView GetGameObjectHighlightView()
        {
            return _gameObjectHighlightProvider.Provide();
        }
        public ITutorialManager GetTutorialManager()
        {
            return _tutorialManager.Provide();
        }
        public IBattleClientBehavior GetBattleClientBehavior()
        {
            return _battleClientBehaviorProvider.Provide();
        }
        public IVersionRepository GetVersionRepository()
        {
            return _versionRepositoryProvider.Provide();
        }
        public INotificationManager GetNotificationManager()
        {
            return _notificationManagerProvider.Provide();
        }
        public INotificationInitializer GetNotificationInitializer()
        {
            return _notificationInitializerProvider.Provide();
        }

        public IIapService GetIapService()
        {
            return _iapServiceProvider.Provide();
        }

        public IShopService GetShopService()
        {
            return _shopServiceProvider.Provide();
        }

        public IChestService GetChestService()
        {
            return _chestServiceProvider.Provide();
        }
        public IUserPreferencesRepository GetUserPreferencesRepository()
        {
            return _userPreferencesRepositoryProvider.Provide();
        }

        public ISoundConfigRepository GetSoundConfigRepository()
        {
            // Read by both sound manager delegates, so it must be assigned before either of them
            // is first requested.
            return _soundConfigRepository.Provide();
        }

        public IUserCredentialsRepository GetUserCredentialsRepository()
        {
            return _userCredentialsRepositoryProvider.Provide();
        }

        public ApplicationProxy GetApplicationProxy()
        {
            return _applicationProxy.Provide();
        }

        public ILoginPlatform GetLoginPlatform()
        {
            // The login platform is built from the user credentials and login repositories. Its
            // delegate reads fields assigned before _loginPlatform, so this getter works as soon
            // as construction ends.
            return _loginPlatform.Provide();
        }
    }
}
