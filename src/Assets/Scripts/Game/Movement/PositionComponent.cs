/*
 * Fixed-point position that MovementSystem advances along velocity on each step.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Movement {
    [Game]
    public sealed class PositionComponent : IComponent
    {
        public fint Value;
    }
}
