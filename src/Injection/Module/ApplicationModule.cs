/*
 * Builds the objects the application component injects, one Provide method per type. Most methods
 * construct a new object from the arguments they receive, so anything that must be shared has to
 * be shared by whoever calls them. A few return objects the scene's ApplicationContext already
 * holds, and ProvideContexts returns the shared entity contexts. The server-facing repositories
 * take the ITurboRestClient passed in, and three of them also keep a local copy in a binary file
 * named by the constants below. GetPlatform reads Unity's running platform, which picks the login
 * flow and goes into the client version given to the REST client.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Data.Dao;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Data.Mapper;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game;
using Game;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Game.Battle.TestServer;
using Assets.Scripts.Game.Deploy;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Localization;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Utils;
using Data;
using Data.Mapper;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Repository;
using Domain.Service;
using Game.Battle.Connection;
using Garvotor;
using Garvotor.Tutorial;
using Login;
using Notification;
using Sound;
using Ui.Settings;
using UnityEngine;
using UnityEngine.Purchasing;
using Utils;
using UserCredentials = Data.Model.Responses.UserCredentials;

namespace Injection.Module
{
    /// <summary>
    /// Builds the repositories, services and battle objects of the application component, and
    /// hands out the scene objects the context holds.
    /// </summary>
    public class ApplicationModule
    {
        /// <summary>
        /// File names for the three locally stored objects, each given to its own BinaryStorageDao:
        /// the credentials, the preferences and the player's unit collection.
        /// </summary>
        private const string UserCredentialsFile = "/UserCredentials.dat";
        private const string UserPreferencesFile = "/UserPreferences.dat";
        private const string PlayerUnitCollectionFile = "/PlayerUnitCollection.dat";
        // The project's analytics key is not part of the scripts.
        private const string AmplitudeKey = "";
        // The store products the game sells for real money.
        private static readonly string[] StoreProductIds = { "coins_pack_small", "starter_offer" };

        /// <summary>
        /// The scene's context, set once in the constructor; the context itself, the battle client
        /// behaviour and the UI camera are handed out from it.
        /// </summary>
        private readonly ApplicationContext _applicationContext;

        public ApplicationModule(ApplicationContext applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public ApplicationContext ProvideApplicationContext()
        {
            return _applicationContext;
        }

        /// <summary>
        /// The server's address comes from the URL setting in the persistent data folder.
        /// </summary>
        public ITurboRestClient ProvideTurboRestClient()
        {
            // The client version pairs the game's version name with the name of the GetPlatform
            // enum value, such as ANDROID, IOS or UNITY. The URL is read from the persistent data
            // path each time a client is built.
            return new TurboRestClient(DataStorageUtil.LoadRestUrl(Application.persistentDataPath),
                new ClientVersion(new VersionName().Get, GetPlatform().ToString()));
        }

        public IUnitDefinitionRepository ProvideUnitDefinitionRepository()
        {
            return new UnitDefinitionRepository();
        }

        public IUnitUpgradeDefinitionRepository ProvideUnitUpgradeDefinitionRepository()
        {
            return new UnitUpgradeDefinitionRepository();
        }

        public ISettingsRepository ProvideSettingRepository()
        {
            return new SettingsRepository();
        }

        public ISpawnStrategyRepository ProvideSpawnStrategyRepository()
        {
            return new SpawnStrategyRepository();
        }

        /// <summary>
        /// A new pool is made on each call, so pooled objects are shared only among holders of the
        /// same instance.
        /// </summary>
        public IPoolRepository<GameObject> ProvidePoolRepository()
        {
            return new PoolRepository<GameObject>();
        }

        public ILoginRepository ProvideLoginRepository(ITurboRestClient turboRestClient, UserMapper userMapper,
            PlayerModelMapper playerModelMapper, IUnitDefinitionRepository unitDefinitionRepository)
        {
            // Only the REST client, the user mapper, the player model mapper and the unit
            // definition repository come from outside. The other mappers are built here for this
            // repository alone, and the arena mapper is given the unit definition repository
            // passed in.
            return new LoginRepository(turboRestClient, userMapper, new SettingResponseMapper(), new AiSettingsMapper(),
                new UnitDefinitionMapper(), playerModelMapper, new ArenaModelMapper(unitDefinitionRepository),
                new UnitUpgradeDefinitionResponseMapper(), new PlayerChestBoardResponseToPlayerChestBoardMapper());
        }

        public IUserRepository ProvideUserRepository(ITurboRestClient turboRestClient, UserMapper userMapper)
        {
            return new UserRepository(turboRestClient, userMapper);
        }

        public IChestBoardRespository ProvideChestBoardRepository(ITurboRestClient turboRestClient,
            ChestOpenRewardResponseToChestOpenRewardMapper chestOpenRewardMapper)
        {
            return new ChestBoardRepository(turboRestClient, chestOpenRewardMapper);
        }

        public IQuestionRepository ProvideQuestionRepository(ITurboRestClient turboRestClient, QuestionMapper questionMapper,
            ILocalizationManager localizationManager)
        {
            return new QuestionRepository(turboRestClient, questionMapper, localizationManager);
        }

        public BattleConnectionClient ProvideBattleClient()
        {
            // The battle client gets its own BattleCommandFactory; ProvideBattleStateMachine takes
            // this client as its first argument.
            return new BattleConnectionClient(new BattleCommandFactory());
        }

        public IFindOpponentRepository ProvideFindOpponentRepository(ITurboRestClient turboRestClient,
            IMapper<MatchmakingResponse, MatchmakingResult> matchmakingMapper)
        {
            return new FindOpponentRepository(turboRestClient, matchmakingMapper);
        }

        public BattleStateMachine ProvideBattleStateMachine(BattleConnectionClient battleClient, IEntityFactory entityFactory,
            IUserRepository userRepository, IFindOpponentRepository findOpponentRepository, ISettingsRepository settingsRepository,
            IVersionRepository versionRepository, IQuestionRepository questionRepository)
        {
            // The BattleSystemCreator is built here rather than injected; the other seven
            // dependencies are passed straight through in the constructor's order.
            return new BattleStateMachine(battleClient, new BattleSystemCreator(), entityFactory, userRepository,
                findOpponentRepository, settingsRepository, versionRepository, questionRepository);
        }

        public IPlayerUnitCollectionRepository ProvideUnitCollectionRepository(ITurboRestClient turboRestClient,
            PlayerUnitCollectionResponseToPlayerUnitCollectionMapper collectionMapper,
            PlayerUnitCollectionToPlayerUnitCollectionResponseMapper collectionResponseMapper,
            UpgradeResponseToUnitUpgradeResultMapper upgradeMapper, DeckToUpdateDeckRequestMapper deckMapper)
        {
            // The repository combines the server client with a local binary copy kept in
            // PlayerUnitCollectionFile. The dao holds the response type, and the two collection
            // mappers convert between that type and the domain model, one for each direction.
            return new PlayerUnitCollectionRepository(turboRestClient,
                new BinaryStorageDao<PlayerUnitCollectionResponse>(PlayerUnitCollectionFile),
                collectionMapper, collectionResponseMapper, upgradeMapper, deckMapper);
        }

        /// <summary>
        /// The shared contexts, which the battle screen also reads.
        /// </summary>
        public Contexts ProvideContexts()
        {
            // Every call returns the same instance, so the entity factory built from it and any
            // other reader of the contexts work on the same entities.
            return Contexts.sharedInstance;
        }

        public IEntityFactory ProvideEntityFactory(Contexts contexts)
        {
            return new EntityFactory(contexts);
        }

        public IDeployStrategyResolver ProvideDeployStrategyResolver()
        {
            // The resolver gets a fresh System.Random seeded by the runtime, so its choices are
            // not repeated from run to run.
            return new DeployStrategyResolver(new System.Random(), new UnitDeployConfigFactory());
        }

        public IMatchOverRepository ProvideMatchOverRepository(ITurboRestClient turboRestClient,
            UpdateRatingModelToRatingUpdateResultMapper matchUpdateMapper, PlayerModelMapper playerModelMapper)
        {
            return new MatchOverRepository(turboRestClient, matchUpdateMapper, playerModelMapper);
        }

        public IPlayerRepository ProvidePlayerRepository()
        {
            return new PlayerRepository();
        }

        public IArenaRepository ProvideArenaRepository()
        {
            return new ArenaRepository();
        }

        public IEventLogger ProvideAmplitudeEventLogger()
        {
            return new AmplitudeEventLogger(AmplitudeKey);
        }

        public IBattleTestServer ProvideBattleTestServer(ApplicationContext applicationContext)
        {
            // Reads the test server from the context passed in, not from the field this module was
            // built with; the two give the same object only if the caller passes that same
            // context.
            return applicationContext.BattleTestServer;
        }

        public IGameSettings ProvideGameSettings(ApplicationContext applicationContext)
        {
            // Like the test server, this is taken from the argument rather than from the stored
            // context.
            return applicationContext.GameSettings;
        }

        public IDebugRepository ProvideDebugRepository(ITurboRestClient turboRestClient, IUserRepository userRepository)
        {
            return new DebugRepository(turboRestClient, userRepository);
        }

        /// <summary>
        /// The channels go on the main camera, and the clips are loaded at once.
        /// </summary>
        public ISoundManager ProvideSoundManager(ISoundConfigRepository soundConfigRepository)
        {
            var soundManager = new SoundManager(soundConfigRepository);
            soundManager.CreateChannels();
            soundManager.LoadSounds();
            return soundManager;
        }

        public ISoundConfigRepository ProvideSoundConfigRepository()
        {
            return new SoundConfigRepository();
        }

        public AudioManager ProvideAudioManager(IUserPreferencesRepository userPreferencesRepository,
            ISoundManager soundFxManager, ISoundManager musicManager)
        {
            // The first ISoundManager goes to sound effects and the second to music, as the
            // parameter names say; swapping them at the call site swaps which manager plays what.
            return new AudioManager(userPreferencesRepository, soundFxManager, musicManager);
        }

        public UIHighlightView ProvideUIHightLight()
        {
            return new UIHighlightView();
        }

        public GameObjectHighlightView ProvideGameObjectHightLight()
        {
            return new GameObjectHighlightView();
        }

        public IAiPlayerRepository ProvideAiPlayerRepository(ITurboRestClient turboRestClient, ScriptedAiPlayerMapper scriptedAiPlayerMapper)
        {
            return new AiPlayerRepository(turboRestClient, scriptedAiPlayerMapper);
        }

        public ITutorialManager ProvideTutorialManager(IChestBoardRespository chestBoardRespository, IPlayerRepository playerRepository,
            IPlayerUnitCollectionRepository playerUnitCollectionRepository, ISettingsRepository settingsRepository,
            IUserRepository userRepository)
        {
            // The tutorial manager is given the chest board, player, unit collection, settings and
            // user repositories; it builds none of them itself.
            return new TutorialManager(chestBoardRespository, playerRepository, playerUnitCollectionRepository,
                settingsRepository, userRepository);
        }

        public IVersionRepository ProvideVersionRepository(ITurboRestClient turboRestClient)
        {
            return new VersionRepository(turboRestClient);
        }

        public IBattleClientBehavior ProvideBattleClientBehavior()
        {
            // Returned from the scene context rather than built, so every caller gets the object
            // the context holds.
            return _applicationContext.BattleClientBehavior;
        }

        public IUserPreferencesRepository ProvideUserPreferencesRepository()
        {
            // Each call builds a new repository and a new dao over the same UserPreferencesFile,
            // so separate instances read and write one file.
            return new UserPreferencesRepository(new BinaryStorageDao<UserPreferencesResponse>(UserPreferencesFile));
        }

        public INotificationManager ProvideNotificationManager(ILocalizationManager localizationManager,
            IUserPreferencesRepository userPreferencesRepository)
        {
            // Platform notifications go through the UTNotifications singleton. The manager is also
            // given the preferences repository, whose stored preferences include notifications.
            return new NotificationManager(UTNotifications.Manager.Instance, localizationManager, userPreferencesRepository);
        }

        public INotificationInitializer ProvideNotificationInitializer(ILocalizationManager localizationManager,
            IChestBoardRespository chestBoardRespository, INotificationManager notificationManager)
        {
            return new NotificationInitializer(localizationManager, chestBoardRespository, notificationManager);
        }

        public IUserCredentialsRepository ProvideUserCredentialsRepository(ITurboRestClient turboRestClient)
        {
            // Credentials are stored in UserCredentialsFile through a dao of the response-side
            // UserCredentials type chosen by the alias at the top of the file; the REST client is
            // passed in alongside it.
            return new UserCredentialsRepository(new BinaryStorageDao<UserCredentials>(UserCredentialsFile), turboRestClient);
        }

        public ApplicationProxy ProvideApplicationProxy()
        {
            return new ApplicationProxy();
        }

        public IIapService ProvideIapService()
        {
            // The builder uses Unity's standard purchasing module and receives every id in
            // StoreProductIds.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var productId in StoreProductIds)
            {
                // Each id is registered as a consumable, a product type that can be bought
                // repeatedly; every id in the array gets that same type.
                builder.AddProduct(productId, ProductType.Consumable);
            }
            return new IapService(builder);
        }

        public IItemGranterService ProvideItemGranterService(IPlayerRepository playerRepository,
            IPlayerUnitCollectionRepository playerUnitCollectionRepository, IChestBoardRespository chestBoardRespository)
        {
            return new DefaultItemGranterService(playerRepository, playerUnitCollectionRepository, chestBoardRespository);
        }

        public IShopRepository ProvideShopRepository(ITurboRestClient turboRestClient, IUserRepository userRepository,
            PurchaseResponseToPurchaseResultMapper purchaseMapper)
        {
            return new ShopRepository(turboRestClient, userRepository, purchaseMapper);
        }

        public IShopService ProvideShopService(IIapService iapService, IShopRepository shopRepository,
            IPlayerRepository playerRepository, IItemGranterService itemGranterService,
            IPlayerUnitCollectionRepository playerUnitCollectionRepository, IUserRepository userRepository)
        {
            return new ShopService(iapService, shopRepository, playerRepository, itemGranterService,
                playerUnitCollectionRepository, userRepository);
        }

        public IChestDefinitionRepository ProvideChestRepository(ITurboRestClient turboRestClient,
            ChestDefinitionResponseToChestDefinitionMapper chestDefinitionMapper)
        {
            return new ChestDefinitionRepository(turboRestClient, chestDefinitionMapper);
        }

        public IChestService ProvideChestService(IChestDefinitionRepository chestDefinitionRepository)
        {
            return new ChestService(chestDefinitionRepository);
        }

        public ILoginPlatform ProvideLoginPlatform(IUserCredentialsRepository userCredentialsRepository, ILoginRepository loginRepository)
        {
            // Android and iPhone players get their own platform's login, and every other platform,
            // the editor included, falls to UnityLogin. For example, Application.platform
            // WindowsEditor maps to Platform.UNITY in GetPlatform and so to UnityLogin.
            switch (GetPlatform())
            {
                case Platform.ANDROID:
                    return new AndroidLogin(userCredentialsRepository, loginRepository);
                case Platform.IOS:
                    return new IosLogin(userCredentialsRepository, loginRepository);
                default:
                    return new UnityLogin(userCredentialsRepository, loginRepository);
            }
        }

        public Camera ProvideUiCamera()
        {
            return _applicationContext.UiCamera;
        }

        private static Platform GetPlatform()
        {
            // Only Android and iPhone players are told apart; desktop, web and editor runs all
            // report Platform.UNITY, which is also the name placed in the client version.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return Platform.ANDROID;
                case RuntimePlatform.IPhonePlayer:
                    return Platform.IOS;
                default:
                    return Platform.UNITY;
            }
        }
    }
}
