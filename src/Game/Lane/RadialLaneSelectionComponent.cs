/*
 * Fixed-point radius and position of the radial selection on a lane.
 */
using DeterministicSimulation;
using Entitas;

namespace Game.Lane {
    [Game]
    public sealed class RadialLaneSelectionComponent : IComponent {
        public fint Radius;
        public fint Position;
    }
}
