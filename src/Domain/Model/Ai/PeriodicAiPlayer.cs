/*
 * AI player that gets health from an injected provider. For each game context it builds a periodic
 * strategy, using the move interval bounds from its AI settings, a lane-choosing strategy, the
 * entity factory and the battlefield length.
 */
using DeterministicSimulation;
using Game.Ai;
using Assets.Scripts.Game.Factory;
using System;

namespace Domain.Model.Ai
{
    public class PeriodicAiPlayer : IAiPlayer
    {
        private readonly AiSettings _aiSettings;
        private readonly IEntityFactory _entityFactory;
        private readonly fint _battlefieldLength;
        private readonly IHealthProvider _healthProvider;

        public PeriodicAiPlayer(IEntityFactory entityFactory, AiSettings aiSettings, fint battlefieldLength,
            IHealthProvider healthProvider)
        {
            // Only the health provider is null-checked. The settings and factory are used later,
            // in GetStrategy.
            if (healthProvider == null)
            {
                throw new ArgumentNullException("healthProvider");
            }

            _aiSettings = aiSettings;
            _entityFactory = entityFactory;
            _battlefieldLength = battlefieldLength;
            _healthProvider = healthProvider;
        }

        public int GetHealth()
        {
            return _healthProvider.GetHealth();
        }

        /// <summary>
        /// Builds a new strategy on every call, each with its own new lane-choosing strategy. The
        /// minimum and maximum time between moves come from the stored settings.
        /// </summary>
        public IAiStrategy GetStrategy(GameContext gameContext)
        {
            return new PeriodicAiStrategy(gameContext, new LaneChoosingStrategy(), _aiSettings.MinTimeBetweenMoves, _aiSettings.MaxTimeBetweenMoves, _entityFactory, _battlefieldLength);
        }
    }
}
