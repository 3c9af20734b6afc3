/*
 * Game component carrying a single float percentage value for an entity.
 */
using Entitas;

namespace Assets.Scripts.Game.Lane {
    [Game]
    public sealed class LaneOffsetComponent : IComponent
    {
        public float Percentage;
    }
}
