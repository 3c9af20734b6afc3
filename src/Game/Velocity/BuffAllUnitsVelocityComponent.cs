/*
 * Event data asking for every unit in one lane to get a timed velocity multiplier.
 */
using DeterministicSimulation;
using Entitas;

namespace Game.Velocity
{
    [Game]
    public sealed class BuffAllUnitsVelocityComponent : IComponent
    {
        public fint Duration;
        public fint Multiplier;
        public int Lane;
    }
}
