/*
 * Entitas feature that holds the game contexts; Reset deactivates reactive systems, tears down the
 * systems, then resets the contexts, in that order.
 */
using Assets.Scripts.Game;
using Entitas;

namespace Game
{
    public class BattleSystem : Feature, IBattleSystem
    {
        readonly Contexts _contexts;
        public BattleSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Reset()
        {
            DeactivateReactiveSystems();
            TearDown();
            _contexts.Reset();
        }

        public Contexts GetContext()
        {
            return _contexts;
        }
    }
}
