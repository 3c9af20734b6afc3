/*
 * Links a game entity to the ILaneView that the render systems drive.
 */
using Entitas;
using Game.Lane;

namespace Assets.Scripts.Game.Lane {
    [Game]
    public sealed class LaneViewComponent : IComponent
    {
        public ILaneView View;
    }
}
