/*
 * Replays a fixed list of spawn events for an AI player. Events are sorted by time once, at
 * construction. Each Update advances a timer, and when it reaches the next event's time, creates a
 * SpawnUnit entity for that unit and lane on the player's side.
 */
using System;
using Assets.Scripts.Domain.Model;
using DeterministicSimulation;

namespace Game.Ai
{
    public class ScriptedAiStrategy : IAiStrategy
    {
        private readonly GameContext _gameContext;
        private readonly Domain.Model.ScriptedAiEvent[] _events;
        private readonly int _maxUnitIndex;
        private fint _timer;

        /// <summary>
        /// Index of the next event to fire. Once it reaches _maxUnitIndex the script is finished
        /// and Update returns immediately.
        /// </summary>
        private int _currentUnitIndex;

        public ScriptedAiStrategy(GameContext gameContext, Domain.Model.ScriptedAiEvent[] events)
        {
            _gameContext = gameContext;
            _events = events;
            _currentUnitIndex = 0;
            // A null event list is treated as empty, so the strategy never spawns anything.
            if (_events != null)
            {
                _maxUnitIndex = _events.Length;
                var comparer = new FIntComparer();
                // Sorting lets Update look only at the next event. Array.Sort reorders the
                // caller's array in place.
                Array.Sort(_events,(first,second) => 
                    comparer.Compare(first.EventTime, second.EventTime));
            }
            else
            {
                _maxUnitIndex = 0;
            }
        }

        public void Update(fint deltaTime, GameEntity playerEntity)
        {
            if (_currentUnitIndex >= _maxUnitIndex)
                return;
            
            _timer += deltaTime;
            
            var nextUnit = _events[_currentUnitIndex];
            // At most one event fires per Update, so several events due at the same time spawn on
            // consecutive updates.
            if (_timer >= nextUnit.EventTime)
            {
                GameEntity spawnEntity = _gameContext.CreateEntity();
                spawnEntity.AddSpawnUnit(nextUnit.UnitToPlay, playerEntity.isEnemy, nextUnit.Lane, fint.zero);
                _currentUnitIndex++;
            }
            
        }
    }
}
