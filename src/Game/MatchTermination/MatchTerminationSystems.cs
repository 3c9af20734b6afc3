/*
 * Runs the match-ending checks in order. Player death and time-up may set MatchEnded, and then
 * units are killed and damage flags are cleared.
 */
using Entitas;

namespace Game.MatchTermination {
    public sealed class MatchTerminationSystems : Feature {
        public MatchTerminationSystems(Contexts contexts) {
            Add(new PlayerDeathSystem(contexts));
            Add(new TimeUpSystem(contexts));
            Add(new KillAllUnitsOnMatchFinishSystem(contexts));
            Add(new UnflagDamageableEntitiesSystem(contexts));
        }
    }
}
