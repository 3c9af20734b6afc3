/*
 * Holds the lane key that AddViewInLaneSystem looks up in the lanes dictionary.
 */
using Entitas;

namespace Assets.Scripts.Game.Lane {
    [Game]
    public sealed class LaneNumberComponent : IComponent
    {
        public int Lane;
    }
}
