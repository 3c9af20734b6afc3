/*
 * Maps unit codes to spawn strategies, with one shared VoidSpawnStrategy as the fallback for
 * unregistered codes, so GetStrategy does not fail on an unknown code.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Fight.Strategy;

namespace Assets.Scripts.Domain.Repository
{
    public class SpawnStrategyRepository : ISpawnStrategyRepository
    {
        private readonly IDictionary<string, ISpawnStrategy> _strategies;
        private readonly VoidSpawnStrategy _voidSpawnStrategy;

        public SpawnStrategyRepository()
        {
            _strategies = new Dictionary<string, ISpawnStrategy>();
            _voidSpawnStrategy = new VoidSpawnStrategy();
        }

        public ISpawnStrategy GetStrategy(string unitCode)
        {
            ISpawnStrategy strategy = _voidSpawnStrategy;
            if (HasStrategy(unitCode))
            {
                strategy = _strategies[unitCode];
            }

            return strategy;
        }

        public void SetStrategy(string unitCode, ISpawnStrategy strategy)
        {
            // Registering a code again replaces its strategy.
            _strategies[unitCode] = strategy;
        }

        public bool HasStrategy(string unitName)
        {
            // Checks the same dictionary GetStrategy uses, so the argument is matched against the
            // unit codes stored as keys.
            return _strategies.ContainsKey(unitName);
        }
    }
}
