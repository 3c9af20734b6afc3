/*
 * Flag component with no data that marks a game entity as a dome.
 */
using Entitas;

namespace Game.Dome
{
    [Game]
    public sealed class DomeComponent : IComponent
    {
    }
}
