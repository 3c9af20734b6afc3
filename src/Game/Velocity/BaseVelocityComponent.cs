/*
 * Stores an entity's unbuffed speed, from which Velocity is rebuilt every step.
 */
using DeterministicSimulation;
using Entitas;
using Game.Velocity;

namespace Game.Velocity
{
    [Game]
    public sealed class BaseVelocityComponent : IComponent
    {
        public fint Value;
    }
}
