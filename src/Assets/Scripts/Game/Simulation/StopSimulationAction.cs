/*
 * Defines the STOP_SIMULATION action, which asks the entity factory to create a stop-simulation
 * entity when it executes. Also declares StopSimulationComponent, which carries no data.
 */
using Assets.Scripts.Game.Factory;
using Entitas;

namespace Assets.Scripts.Game.Simulation
{
    public class StopSimulationAction : SimulationAction
    {
        private readonly IEntityFactory _entityFactory;
        
        public StopSimulationAction(IEntityFactory entityFactory, int lockStepId) : base(lockStepId, SimulationActionType.STOP_SIMULATION)
        {
            _entityFactory = entityFactory;
        }

        public override void Execute()
        {
            _entityFactory.CreateStopSimulation();
        }
    }
    
    [Game]
    public sealed class StopSimulationComponent : IComponent { }
}
