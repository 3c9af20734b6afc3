/*
 * A TIME action does nothing when run. Simulation treats its presence as the sign that a lockstep
 * batch is complete.
 */
namespace Assets.Scripts.Game.Simulation
{
    public class TimeAction : SimulationAction
    {
        
        public TimeAction(int lockStepId) : base(lockStepId, SimulationActionType.TIME)
        {
        }

        public override void Execute()
        {
            
        }
    }
}
