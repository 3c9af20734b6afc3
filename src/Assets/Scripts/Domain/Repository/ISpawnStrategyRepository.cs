/*
 * Maps unit names to ISpawnStrategy instances, with get, set and existence checks.
 */
using Assets.Scripts.Game.Fight.Strategy;

namespace Assets.Scripts.Domain.Repository
{
    public interface ISpawnStrategyRepository
    {
        ISpawnStrategy GetStrategy(string unitName);
        void SetStrategy(string unitName, ISpawnStrategy strategy);
        bool HasStrategy(string unitName);
    }
}
