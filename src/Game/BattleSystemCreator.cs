/*
 * Assembles the ordered pipeline of Entitas systems that runs a battle: the simulation step and
 * incoming commands, then spawning, movement, combat and damage, then views, effects, sound and
 * entity destruction. The constructor takes every repository and service from the application
 * component. Create loads match and AI settings once, decides from the connection type whether an
 * AI opponent exists, and adds systems in a fixed order. Most settings are cached in fields after
 * the first Create, so later battles from the same creator keep those values.
 */
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game;
using Assets.Scripts.Game.Age;
using Assets.Scripts.Game.Attack;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Collision;
using Assets.Scripts.Game.Deck;
using Assets.Scripts.Game.Enemy;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.Fight;
using Assets.Scripts.Game.Fight.Targeting;
using Assets.Scripts.Game.Gem;
using Assets.Scripts.Game.Lane;
using Assets.Scripts.Game.Movement;
using Assets.Scripts.Game.Simulation;
using Assets.Scripts.Game.Slot;
using Assets.Scripts.Game.Time;
using Assets.Scripts.Game.Tick;
using Assets.Scripts.Game.View;
using Assets.Scripts.Utils.Log;
using DeterministicSimulation;
using Domain.Repository;
using Entitas;
using Game.Ai;
using Game.Animation;
using Game.Arena;
using Game.Attack;
using Game.Destroy;
using Game.Dome;
using Game.Fight;
using Game.Health;
using Game.HealthBar;
using Game.Input;
using Game.Lane;
using Game.MatchTermination;
using Game.Player;
using Game.Projectile;
using Game.Rotation;
using Game.Sound;
using Game.Specials.PeriodicDamagingAura;
using Game.Specials.Tackle;
using Game.Team;
using Game.TryPlayCard;
using Game.Unit;
using Game.Velocity;
using Game.View;
using Game.View.UnityComponents;
using Sound;

namespace Game
{
    public class BattleSystemCreator : IBattleSystemCreator
    {
        private readonly IBattleConnectionClient _client;
        private readonly Contexts _contexts;
        private readonly IPoolRepository<UnityEngine.GameObject> _poolRepository;
        private readonly IPlayerRepository _playerRepository;
        private readonly IEntityFactory _entityFactory;
        private readonly ISettingsRepository _settingsRepository;
        private readonly ISpawnStrategyRepository _spawnStrategyRepository;
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;
        private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
        private readonly IFindOpponentRepository _findOpponentRepository;
        private readonly IUnitUpgradeDefinitionRepository _unitUpgradeDefinitionRepository;
        private readonly Domain.Repository.IAiPlayerRepository _aiPlayerRepository;
        private readonly IUserRepository _userRepository;
        private readonly Ui.Settings.IGameSettings _gameSettings;
        /// <summary>
        /// This is the one dependency built here rather than taken from the application component;
        /// every CollisionSystem this creator builds shares this same instance.
        /// </summary>
        private readonly ICollisionChecker _collisionChecker = new CollisionChecker();
        private readonly Garvotor.Tutorial.ITutorialManager _tutorialManager;
        private readonly ISoundManager _soundFxManager;
        /// <summary>
        /// Set by InitializeSettingsFromRepo; the fields below hold values copied from the settings
        /// repository and are only filled once this flag is true.
        /// </summary>
        private bool _settingsInitialized;
        private int _maxElixir;
        private int _initialElixir;
        private fint _secondsPerGem;
        private int _gemsPerAnswer;
        private fint _battlefieldLength;
        private Domain.Model.Ai.AiSettings _aiSettings;
        private int _matchTime;

        /// <summary>
        /// Resolves every dependency once from the global application context, so that context must
        /// already provide its application component when a creator is constructed.
        /// </summary>
        public BattleSystemCreator()
        {
            var applicationContext = ApplicationContext.Get();
            var applicationComponent = applicationContext.GetApplicationComponent();
            _contexts = applicationComponent.GetContexts();
            _poolRepository = applicationComponent.GetPoolRepository();
            _spawnStrategyRepository = applicationComponent.GetSpawnStrategyRepository();
            _settingsRepository = applicationComponent.GetSettingRepository();
            _entityFactory = applicationComponent.GetEntityFactory();
            _playerRepository = applicationComponent.GetPlayerRepository();
            _playerUnitCollectionRepository = applicationComponent.GetPlayerUnitCollectionRepository();
            _unitDefinitionRepository = applicationComponent.GetUnitDefinitionRepository();
            _findOpponentRepository = applicationComponent.GetFindOpponentRepository();
            _unitUpgradeDefinitionRepository = applicationComponent.GetUnitUpgradeDefinitionRepository();
            _aiPlayerRepository = applicationComponent.GetAiPlayerRepository();
            _userRepository = applicationComponent.GetUserRepository();
            _gameSettings = applicationComponent.GetGameSettings();
            _tutorialManager = applicationComponent.GetTutorialManager();
            _client = applicationComponent.GetBattleClient();
            _soundFxManager = applicationComponent.GetSoundFxManager();
        }

        /// <summary>
        /// Each call returns a new BattleSystem, but all of them share the same contexts, pool
        /// repository and client. The player ids only reach PlayerCreationSystem, and
        /// simulationRate only reaches StepSystem.
        /// </summary>
        public IBattleSystem Create(fint simulationRate, string mePlayerId, string opponentPlayerId)
        {
            DLog.InfoFormat("Creo sistema con rate {0}", simulationRate);

            // Must come before any system is built, because the constructor arguments below and
            // GetAiPlayer read the cached settings fields.
            InitializeSettingsFromRepo();

            // Only a single-player connection gets an AI opponent; otherwise aiPlayer stays null
            // and InitializeAiSystem is left out.
            var isSinglePlayer = _client.ConnectorType == ConnectorType.Singleplayer;
            var aiPlayer = isSinglePlayer ? GetAiPlayer() : null;

            var system = new BattleSystem(_contexts);

            // Systems execute in the order they are added, so StepSystem runs first and
            // CommandSystem, which receives the connection client, runs right after it.
            system.Add(new StepSystem(_contexts, simulationRate));

            system.Add(new CommandSystem(_contexts, _client));

            // The match time system is left out while the tutorial is on its first step. The
            // lambda means it is not even constructed in that case.
            AddSystemIf(!_tutorialManager.IsInFirstTutorialStep(), () => new MatchTimeSystem(_contexts, _matchTime), system);

            system.Add(new AgingSystem(_contexts));
            system.Add(new MaxAgeSystem(_contexts));
            system.Add(new DelayedActionSystem(_contexts));

            system.Add(new LaneInputSystems(_contexts, _entityFactory, _userRepository));

            // The unit-used cooldown is read from the repository on every call rather than from
            // the cached fields.
            system.Add(new PlayerCreationSystem(_entityFactory, _initialElixir, _playerRepository, aiPlayer, mePlayerId, opponentPlayerId, _playerUnitCollectionRepository, _unitDefinitionRepository, _unitUpgradeDefinitionRepository, _findOpponentRepository, _settingsRepository.GetMatchSettings().UnitUsedCooldown));
            // Deferred construction means InitializeAiSystem is never built with a null aiPlayer.
            // AiSystem and AiAnswerSystem below are added in every case.
            AddSystemIf(aiPlayer != null, () => new InitializeAiSystem(_contexts, aiPlayer), system);
            system.Add(new AiSystem(_contexts));
            // Accuracy and frequency come from the cached AI settings, and the gems-per-answer
            // value is the ElixirByCorrectAnswer match setting.
            system.Add(new AiAnswerSystem(_contexts, _entityFactory, _aiSettings.AnswerAccuracy, _aiSettings.AnswerFrequency, _gemsPerAnswer));

            system.Add(new ArenaCreationSystem(_contexts));
            system.Add(new PoolInitializerSystem(_contexts, _poolRepository));

            // Gem loading and gem change share the same MaxElixir cap; seconds per gem is the
            // DelayElixir setting.
            system.Add(new GemLoadSystem(_contexts, _maxElixir, _secondsPerGem));
            system.Add(new GemChangeSystem(_contexts, _maxElixir));

            system.Add(new TryPlayCardSystem(_contexts, _entityFactory));

            system.Add(new UnitSpawnSystem(_contexts, _spawnStrategyRepository));
            system.Add(new BuffAllUnitsVelocitySystem(_contexts));
            system.Add(new AttackDamageComputationSystems(_contexts));
            system.Add(new VelocityComputationSystems(_contexts));
            system.Add(new MovementSystem(_contexts));
            // MovementSystem is added just before this one, so collision info is computed from
            // positions updated in the same execution.
            system.Add(new CollisionSystem(_contexts, _collisionChecker));
            system.Add(new TargetFilteringSystem(_contexts));
            system.Add(new AttackCoolDownSystem(_contexts));
            system.Add(new SightSystem(_contexts, new UnitsFirstTargetPrioritizer()));
            system.Add(new SlotCoolDownSystem(_contexts));
            system.Add(new AttackWindUpSystem(_contexts));
            system.Add(new FightSystem(_contexts));
            system.Add(new RemoveTackleSystem(_contexts));

            //Previo a todos los sistemas de daño
            system.Add(new PeriodicDamagingAuraSystems(_contexts, _entityFactory));

            system.Add(new AttackDelaySystem(_contexts));
            system.Add(new DamageAllUnitsSystem(_contexts));
            system.Add(new AreaDamageSystem(_contexts));

            // Added after every other damage-related system above, and before match termination
            // and death handling.
            system.Add(new DamageSystem(_contexts));
            system.Add(new MatchTerminationSystems(_contexts));

            system.Add(new DeathSystem(_contexts));
            system.Add(new UnitDeathSystem(_contexts));

            system.Add(new AddViewSystem(_contexts, _poolRepository));
            system.Add(new UnitEffectsSystems(_contexts));

            system.Add(new AddHealthBarSystem(_contexts, _poolRepository));
            system.Add(new AddDomeHealthBarSystem(_contexts, _poolRepository));

            // Reacts to player health being added or replaced, which in this order happens after
            // DamageSystem has run.
            system.Add(new DomeDamageSystem(_contexts));
            system.Add(new DomeAnimationSystem(_contexts));

            system.Add(new AddViewInLaneSystem(_contexts));
            system.Add(new AddProjectionZSystem(_contexts));
            system.Add(new AddUnityComponentsSystems(_contexts));
            system.Add(new LoadHeroModelsSystems(_contexts));

            system.Add(new ProjectileSystems(_contexts, _entityFactory));

            system.Add(new FlipEnemySystem(_contexts));

            system.Add(new AnimationSystems(_contexts));

            system.Add(new ChangeTeamMaterialsSystem(_contexts));

            system.Add(new ComputeRotationSystem(_contexts));
            system.Add(new RenderRotationSystem(_contexts));
            // RenderPositionInLaneSystem receives the battlefield length as an int through ToInt,
            // while the radial selection effect below receives it as fint.
            system.Add(new RenderPositionInLaneSystem(_contexts, _battlefieldLength.ToInt()));
            system.Add(new RenderWorldPositionSystem(_contexts));

            system.Add(new AddOrRemoveRadialLaneSelectionSystem(_contexts));
            system.Add(new RenderLaneSelectionEffectSystem(_contexts));
            system.Add(new RenderRadialLaneSelectionEffectSystem(_contexts, _battlefieldLength));

            system.Add(new DamageFeedbackSystems(_contexts, _gameSettings));
            system.Add(new UpdateHealthBarPositionSystem(_contexts));
            system.Add(new UpdateHealthBarValueSystem(_contexts));

            system.Add(new SoundSystems(_contexts, _soundFxManager));

            system.Add(new RemoveHealthBarPooledViewSystem(_contexts));
            system.Add(new RemoveAllHealthBarsOnMatchFinishSystem(_contexts));
            // Pooled views are removed before the destroying systems run, and ViewDestroyingSystem
            // comes last of all.
            system.Add(new RemovePooledViewSystem(_contexts, _poolRepository));

            // Destruction runs near the end, so entities flagged Destroying stay visible to every
            // earlier system in the same execution.
            system.Add(new DestroyingSystems(_contexts));
            system.Add(new ViewDestroyingSystem(_contexts, _poolRepository));
            return system;
        }

        /// <summary>
        /// Copies match and AI settings into fields on the first call only. Later calls do nothing,
        /// so the values stay fixed for this creator's lifetime.
        /// </summary>
        private void InitializeSettingsFromRepo()
        {
            if (!_settingsInitialized)
            {
                var settings = _settingsRepository.GetMatchSettings();
                _aiSettings = _settingsRepository.GetAiSettings();
                _battlefieldLength = settings.BattlefieldLength;
                _maxElixir = settings.MaxElixir;
                _secondsPerGem = settings.DelayElixir;
                _gemsPerAnswer = settings.ElixirByCorrectAnswer;
                _settingsInitialized = true;
                _initialElixir = settings.InitialElixir;
                _matchTime = settings.MatchTime;
            }
        }

        private Domain.Model.Ai.IAiPlayer GetAiPlayer()
        {
            // Until the tutorial is finished, the opponent comes from the tutorial's current AI
            // player code; after that it comes from the configured AI settings.
            var aiPlayerCode = _tutorialManager.HasFinishedTutorial() ? _aiSettings.AiPlayerCode : _tutorialManager.GetCurrentAiPlayerCode();
            return _aiPlayerRepository.Get(aiPlayerCode);
        }

        /// <summary>
        /// Builds the system only when condition is true, so the delegate and anything it captures
        /// are evaluated only in that case.
        /// </summary>
        private void AddSystemIf(bool condition, System.Func<ISystem> systemCreation, Systems feature)
        {
            if (condition)
            {
                feature.Add(systemCreation());
            }
        }
    }
}
