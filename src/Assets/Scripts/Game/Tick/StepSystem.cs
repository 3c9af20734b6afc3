/*
 * Drives the simulation clock. Each Execute asks the game context, through the CreateStep
 * extension, for one step with the same fixed delta, and the step-triggered systems then advance
 * by that amount.
 */
using DeterministicSimulation;
using Entitas;
using Assets.Scripts.Extensions;

namespace Assets.Scripts.Game.Tick
{
    public class StepSystem : IExecuteSystem
    {
        private readonly fint _simulationDeltaTime;
        private readonly GameContext _context;

        /// <summary>
        /// simulationRate is stored and used directly as the per-step delta, with no conversion.
        /// </summary>
        public StepSystem(Contexts contexts, fint simulationRate)
        {
            _simulationDeltaTime = simulationRate;
            _context = contexts.game;
        }

        public void Execute()
        {
            ProcessTick();
        }

        private void ProcessTick()
        {
            _context.CreateStep(_simulationDeltaTime);
        }
    }
}
