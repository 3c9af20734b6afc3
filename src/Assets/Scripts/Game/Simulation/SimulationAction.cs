/*
 * Base for work scheduled on a lockstep. Each action carries the lockstep id and type it was
 * created with, and the Entitas component lets an entity carry one action.
 */
using Entitas;

namespace Assets.Scripts.Game.Simulation
{
    public abstract class SimulationAction
    {
        public int LockStepId { get; private set; }
        public SimulationActionType Type { get; private set; }

        protected SimulationAction(int lockStepId, SimulationActionType type)
        {
            LockStepId = lockStepId;
            Type = type;
        }

        public abstract void Execute();
    }
    
    [Game]
    public class SimulationActionComponent : IComponent
    {
        public SimulationAction action;
    }
}
