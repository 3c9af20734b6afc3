/*
 * Input event saying a card hovers over a lane at a given position and slot index.
 */
using DeterministicSimulation;

namespace Game.Input
{
    [Input]
    public sealed class LaneHoverComponent : Entitas.IComponent
    {
        public int LaneNumber;
        public fint Position;
        public int SlotIndex;
    }
}
