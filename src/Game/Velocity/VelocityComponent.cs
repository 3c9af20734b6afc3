/*
 * Holds the current signed velocity, and a buff giving a velocity multiplier with the time it has
 * left.
 */
using DeterministicSimulation;
using Entitas;
using Game.Velocity;

namespace Game.Velocity
{
    [Game]
    public sealed class VelocityBuffComponent : IComponent
    {
        public fint Duration;
        public fint Multiplier;
    }

    [Game]
    public sealed class VelocityComponent : IComponent
    {
        public fint Value;
    }
}
