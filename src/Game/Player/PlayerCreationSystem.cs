/*
 * Creates the two player entities at battle start, together with their opening card slots. When an
 * AI opponent is given, health comes from the AI player and the local player's saved progress;
 * otherwise it comes from the matchmaking result. Decks come from the matchmaking result when one
 * exists. Without it, the local deck is a shuffled copy of the saved collection and the opponent
 * gets a random AI deck. The first four units of each deck become slots, and the rest go into a
 * circular unit provider that is passed to the player entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Domain.Model.Ai;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Log;
using Entitas;
using Domain.Model;
using DeterministicSimulation;

namespace Game.Player
{
    public class PlayerCreationSystem : IInitializeSystem
    {
        /// <summary>
        /// Number of units dealt into slots. Any units past this count go to the provider.
        /// </summary>
        private const int TotalSlots = 4;
        /// <summary>
        /// Upper bound on the AI deck size. The deck is smaller when fewer units are eligible.
        /// </summary>
        private const int MaxAiDeckSize = 8;
        private readonly IEntityFactory _entityFactory;
        private readonly int _initialElixir;
        private readonly IPlayerRepository _playerRepository;
        private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;
        private readonly IUnitUpgradeDefinitionRepository _unitUpgradeDefinitionRepository;
        private readonly IFindOpponentRepository _findOpponentRepository;
        private readonly string _opponentPlayerId;
        private readonly string _mePlayerId;
        private readonly IAiPlayer _aiPlayer;

        private readonly fint _totalCoolDown;

        public PlayerCreationSystem(IEntityFactory entityFactory, int initialElixir, IPlayerRepository playerRepository, IAiPlayer aiPlayer,
                                    string mePlayerId, string opponentPlayerId, IPlayerUnitCollectionRepository playerUnitCollectionRepository,
                                    IUnitDefinitionRepository unitDefinitionRepository, IUnitUpgradeDefinitionRepository unitUpgradeDefinitionRepository,
                                    IFindOpponentRepository findOpponentRepository, int slotCoolDown)
        {
            _entityFactory = entityFactory;
            _initialElixir = initialElixir;
            _playerRepository = playerRepository;
            _playerUnitCollectionRepository = playerUnitCollectionRepository;
            _unitUpgradeDefinitionRepository = unitUpgradeDefinitionRepository;
            _unitDefinitionRepository = unitDefinitionRepository;
            _aiPlayer = aiPlayer;
            _mePlayerId = mePlayerId;
            _opponentPlayerId = opponentPlayerId;
            _findOpponentRepository = findOpponentRepository;
            // Converts milliseconds to whole seconds with integer division, so fractions are lost.
            // For example, 2500 becomes 2, and anything under 1000 becomes 0.
            _totalCoolDown = fint.CreateFromInt(slotCoolDown / 1000);
        }

        public void Initialize()
        {
            
            var matchmakingResult = _findOpponentRepository.GetMatchmakingResult();
            
            int userHealth;
            int opponentHealth;
            // Having an AI opponent decides only where health is read from. Which deck source is
            // used depends separately on whether a matchmaking result exists.
            if (_aiPlayer != null)
            {
                userHealth = _playerRepository.Get().PlayerProgress.Health;
                opponentHealth = _aiPlayer.GetHealth();
            }
            else
            {
                // This branch reads the matchmaking result without a null check, so a result must
                // exist whenever no AI player is given.
                var matchmakingUser = matchmakingResult.MatchmakingPlayer;
                var opponent = matchmakingResult.MatchmakingOpponent;
                userHealth = matchmakingUser.Health;
                opponentHealth = opponent.Health;
            }
            // The local player is created with isEnemy false and the opponent with true. Both
            // start with the same elixir.
            _entityFactory.CreatePlayer(false, _initialElixir, userHealth, _mePlayerId, CreateUserStrategy(matchmakingResult));
            _entityFactory.CreatePlayer(true, _initialElixir, opponentHealth, _opponentPlayerId, CreateEnemyStrategy(matchmakingResult));
        }


        private IUnitProviderStrategy CreateUserStrategy(MatchmakingResult matchmakingResult)
        {
            IDeck deckModel = BuildPlayerDeckModel(matchmakingResult);
            IList<IUnit> units = deckModel.GetUnits();
            var strategy = new CircularUnitProviderStrategy(units);
            InitializeUnitProvider(strategy, units, false);
            return strategy;
        }

        private IUnitProviderStrategy CreateEnemyStrategy(MatchmakingResult matchmakingResult)
        {
            IDeck deckModel = BuildOpponentDeckModel(matchmakingResult);
            IList<IUnit> units = deckModel.GetUnits();
            var strategy = new CircularUnitProviderStrategy(units);
            InitializeUnitProvider(strategy, units, true);
            return strategy;
        }

        /// <summary>
        /// Deals units in deck order. Indices 0 to 3 become slots numbered by index, each created
        /// with the full cooldown and zero as the following argument. Later units are added to the
        /// strategy. For example, an eight-unit deck gives four slots and four queued units, while
        /// a three-unit deck gives three slots and queues nothing.
        /// </summary>
        private void InitializeUnitProvider(IUnitProviderStrategy strategy, IList<IUnit> units, bool isEnemy)
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (i < TotalSlots)
                {
                    _entityFactory.CreateSlot(i, units[i], isEnemy, _totalCoolDown, fint.zero);
                }
                else
                {
                    strategy.Add(units[i]);
                }
            }
        }
        
        private IDeck BuildPlayerDeckModel(MatchmakingResult matchmakingResult)
        {
            // When the matchmaking result is not null, both decks are built from its player
            // entries.
            return matchmakingResult != null ? BuildMultiplyerDeckModel(matchmakingResult.MatchmakingPlayer) : BuildPlayerDeckModelFromRepo();
        }

        private IDeck BuildOpponentDeckModel(MatchmakingResult matchmakingResult)
        {
            return matchmakingResult != null ? BuildMultiplyerDeckModel(matchmakingResult.MatchmakingOpponent) : BuildAiDeckModel();
        }
        
        private IDeck BuildPlayerDeckModelFromRepo()
        {
            IPlayerUnitCollection playerUnitCollection = _playerUnitCollectionRepository.GetPlayerUnitCollection();
            IDeck deckModel = playerUnitCollection.GetDeck();
            IList<UnitSlot> userUnitsSlots = deckModel.GetUnitsSlots();
            // The saved deck order is shuffled, so which units fill the first four slots can
            // change between battles.
            List<UnitSlot> slots = Collections.Shuffle(userUnitsSlots.ToList());
            return new Deck(slots);
        }

        /// <summary>
        /// Builds a deck from matchmaking unit entries, using their order as the slot indices. Each
        /// code is resolved to its unit definition, and the upgrade definition is looked up from
        /// that definition's rarity and the entry's level. The upgrade's stat multiplier is applied
        /// to the unit, while both numeric arguments are fixed at 1.
        /// </summary>
        private IDeck BuildMultiplyerDeckModel(MatchmakingPlayer matchmakingPlayer)
        {
            var units = new List<UnitSlot>();
            IList<MatchmakingPlayerUnit> playerUnits = matchmakingPlayer.MatchmakingPlayerUnits;
            for (var i = 0; i < playerUnits.Count; i++)
            {
                UnitDefinition unitDefinition = _unitDefinitionRepository.GetUnitDefinition(playerUnits[i].Code);
                UnitUpgradeDefinition unitUpgradeDefinition = _unitUpgradeDefinitionRepository.GetUnitUpgradeDefinition(unitDefinition.Rarity, playerUnits[i].Level);
                var unitSlot = new UnitSlot(i, new Assets.Scripts.Domain.Model.Unit(unitDefinition, 1, 1, unitUpgradeDefinition, unitUpgradeDefinition.UnitStatMultiplier));
                units.Add(unitSlot);
            }

            return new Deck(units);
        }
        
        
        /// <summary>
        /// Draws an AI deck from unit definitions whose UnlockAtArena is at most 1. Only the first
        /// eight eligible definitions, in repository order, are candidates. Each pass takes a
        /// random remaining candidate and removes it, so the deck is a random ordering of those
        /// candidates with no repeats. For example, with 12 eligible the deck holds the first eight
        /// in shuffled order; with 5 eligible it holds all five.
        /// </summary>
        private IDeck BuildAiDeckModel()
        {
            var units = new List<UnitSlot>();
            List<UnitDefinition> allUnits = _unitDefinitionRepository.GetAllUnitDefinitions().FindAll(unitDefinition => unitDefinition.UnlockAtArena <= 1);
            int size = Math.Min(allUnits.Count, MaxAiDeckSize);
            var unitsForAi = new List<UnitDefinition>(allUnits.GetRange(0, size));
            // This generator uses a default seed, so the AI deck order can change from run to run.
            var random = new System.Random();
            for (var i = 0; i < size; i++)
            {
                var index = random.Next(0, unitsForAi.Count);
                UnitDefinition unitDefinition = unitsForAi[index];
                var unitStatMultiplier = new UnitStatMultiplier(1f, 1f);
                // AI units use the fixed values 4 and 3, no upgrade definition, and a neutral 1, 1
                // stat multiplier.
                var unitSlot = new UnitSlot(i, new Assets.Scripts.Domain.Model.Unit(unitDefinition, 4, 3, null, unitStatMultiplier));
                unitsForAi.RemoveAt(index);
                units.Add(unitSlot);
            }
            return new Deck(units);
        }
        
    }
}
