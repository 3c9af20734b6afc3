/*
 * Elapsed simulation time of an entity, increased by AgingSystem each step.
 */
using Entitas;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Age
{
    [Game]
    public sealed class AgeComponent : IComponent
    {
        public fint Age;
    }
}
