/*
 * AI player driven by a fixed array of scripted events. Health comes from an injected provider,
 * and each call to GetStrategy wraps the same event array in a new scripted strategy for the given
 * game context.
 */
using Game.Ai;
using System;

namespace Domain.Model.Ai
{
    public class ScriptedAiPlayer : IAiPlayer
    {
        private readonly ScriptedAiEvent[] _events;
        private readonly IHealthProvider _healthProvider;

        public ScriptedAiPlayer(ScriptedAiEvent[] events, IHealthProvider healthProvider)
        {
            // Both dependencies are required, and null throws before any field is assigned.
            if (events == null)
            {
                throw new ArgumentNullException("events");
            }
            if (healthProvider == null)
            {
                throw new ArgumentNullException("healthProvider");
            }

            _events = events;
            _healthProvider = healthProvider;
        }

        public int GetHealth()
        {
            return _healthProvider.GetHealth();
        }

        /// <summary>
        /// Every strategy shares the same events array instance. It is not copied per strategy.
        /// </summary>
        public IAiStrategy GetStrategy(GameContext gameContext)
        {
            return new ScriptedAiStrategy(gameContext, _events);
        }
    }
}
