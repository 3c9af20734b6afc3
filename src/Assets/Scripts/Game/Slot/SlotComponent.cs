/*
 * Holds a slot's Position and the unit it currently offers. TryPlayCardSystem swaps that unit
 * after each successful play.
 */
using Entitas;

namespace Assets.Scripts.Game.Slot
{
    [Game]
    public class SlotComponent : IComponent
    {
        public int Position;
        public global::Domain.Model.IUnit Unit;
    }
}
