/*
 * Drives an AI player that acts at random intervals. Update accumulates time until the randomly
 * drawn delay has passed, then makes one attempt to play a card. It collects this side's slots
 * that are off cooldown and affordable, visits them in shuffled order, and asks the lane strategy
 * for a lane. The first card that gets a lane is played through the entity factory. After every
 * attempt, whether or not a card was played, a new delay is drawn and the timer restarts from
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Factory;
using DeterministicSimulation;
using Entitas;

namespace Game.Ai
{
    public class PeriodicAiStrategy : IAiStrategy
    {
        private const int SecondsToMilliseconds = 1000;
        
        private readonly GameContext _gameContext;
        private readonly IGroup<GameEntity> _slots;
        private readonly IGroup<GameEntity> _unitGroup;
        private readonly Random _random = new Random();
        private readonly ILaneChoosingStrategy _laneChoosingStrategy;
        private readonly IEntityFactory _entityFactory;
        /// <summary>
        /// Stored in milliseconds so Random.Next can draw a whole number of milliseconds, later
        /// converted back to seconds.
        /// </summary>
        private readonly int _minUpdateTime;
        private readonly int _maxUpdateTime;
        private readonly fint _battlefieldLength;
        /// <summary>
        /// Seconds to wait before the next attempt, drawn by ChooseNextUpdateDelay.
        /// </summary>
        private DeterministicSimulation.fint _nextUpdateTime;
        /// <summary>
        /// Time accumulated since the last attempt. It is reset to zero, so any overshoot past the
        /// delay is dropped.
        /// </summary>
        private DeterministicSimulation.fint _updateTimer;

        public PeriodicAiStrategy(GameContext gameContext, ILaneChoosingStrategy laneChoosingStrategy, int minUpdateTime, int maxUpdateTime, IEntityFactory entityFactory, fint battlefieldLength)
        {
            _gameContext = gameContext;
            _slots = gameContext.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Slot, GameMatcher.SlotCoolDown));
            _unitGroup = gameContext.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Unit, GameMatcher.LaneNumber, GameMatcher.Position));
            _minUpdateTime = minUpdateTime * SecondsToMilliseconds;
            _maxUpdateTime = maxUpdateTime * SecondsToMilliseconds;
            _laneChoosingStrategy = laneChoosingStrategy;
            _battlefieldLength = battlefieldLength;
            _entityFactory = entityFactory;
            // Drawn up front so the first Update already has a threshold to compare against.
            ChooseNextUpdateDelay();
        }

        public void Update(fint deltaTime, GameEntity playerEntity)
        {
            _updateTimer += deltaTime;
            if (_updateTimer < _nextUpdateTime)
                return;
            UpdateAi(playerEntity);
            ChooseNextUpdateDelay();
            _updateTimer = fint.zero;
        }

        private void UpdateAi(GameEntity playerEntity)
        {
            var availableSlots = GetAvailableSlots(playerEntity);
            if (availableSlots.Count == 0)
                return;
            var done = false;
            // A random permutation of slot indices gives each eligible slot an equal chance to be
            // tried first.
            var indexes = GetShuffledIndexes(availableSlots.Count);
            for (var i = 0; i < indexes.Count && !done; i++)
            {
                var slotEntity = availableSlots.ElementAt(indexes.ElementAt(i));
                var unit = slotEntity.slot.Unit;
                var unitDefinition = unit.UnitDefinition;
                var cost = unitDefinition.Stats.Cost;
                var units = _unitGroup.GetEntities();
                var slotPosition = slotEntity.slot.Position;
                // The lane choice depends on this slot's card, which may reject every lane with
                // -1.
                var laneChosen = _laneChoosingStrategy.ChooseLane(_gameContext.lanes.Lanes.Keys.ToArray(), units, _battlefieldLength, unitDefinition);

                // A negative lane skips this card and moves on to the next shuffled slot. The loop
                // ends after the first TryPlayCard call.
                if (laneChosen >= 0)
                {
                    _entityFactory.TryPlayCard(unitDefinition.Code, cost, slotPosition, laneChosen, fint.zero, true, playerEntity.player.Id);
                    done = true;
                }

            }
        }

        private List<GameEntity> GetAvailableSlots(GameEntity playerEntity)
        {
            // Gems are floored before comparing with integer costs: 4.9 gems affords a cost of 4
            // but not 5.
            var roundedCurrentGems = playerEntity.playerGem.Value.Floor().ToInt();
            return _slots.GetEntities().Where(entity => IsSlotAvailable(entity, roundedCurrentGems, playerEntity.isEnemy)).ToList();
        }

        private bool IsSlotAvailable(GameEntity slotEntity, int roundedCurrentGems, bool isEnemy)
        {
            // Cooldown must be at or below zero, and isEnemy must match the player's, so an AI
            // only uses its own side's slots.
            return slotEntity.slotCoolDown.CurrentCoolDown <= fint.zero &&
                   roundedCurrentGems >= slotEntity.slot.Unit.GetStats().Cost &&
                   isEnemy == slotEntity.isEnemy;
        }

        /// <summary>
        /// Draws without replacement from 0 to size-1, giving a random permutation. For size 3 it
        /// could yield 2, 0, 1; for size 0 it returns an empty list.
        /// </summary>
        private IList<int> GetShuffledIndexes(int size)
        {
            var values = Enumerable.Range(0, size).ToList();
            var shuffledValues = new List<int>();
            for (var i = 0; i < size; i++)
            {
                var nextRandomIndex = _random.Next(0, values.Count);
                shuffledValues.Add(values.ElementAt(nextRandomIndex));
                values.RemoveAt(nextRandomIndex);
            }
            return shuffledValues;
        }

        private void ChooseNextUpdateDelay()
        {
            // Example: bounds of 2 and 5 seconds become 2000 and 5000, and a draw of 3250 gives
            // 3250/1000 = 3.25 seconds. Next excludes the upper bound, so the delay stays below
            // the maximum; equal bounds give exactly the minimum.
            _nextUpdateTime = fint.CreateFromFraction(_random.Next(_minUpdateTime, _maxUpdateTime),SecondsToMilliseconds);
        }
    }
}
