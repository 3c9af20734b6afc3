/*
 * Hover position along a lane and the slot index of the hovered card.
 */
using DeterministicSimulation;
using Entitas;

namespace Game.Lane {
    [Game]
    public sealed class CardHoverComponent : IComponent {
        public fint Position;
        public int CardIndex;
    }
}
