/*
 * Marks a game entity as a lane and stores its integer number.
 */
using Entitas;

namespace Assets.Scripts.Game.Lane
{
    [Game]
    public sealed class LaneComponent : IComponent
    {
        public int Number;
    }
}
