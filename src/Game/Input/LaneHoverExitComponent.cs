/*
 * Input event flag saying the hover has left the lanes.
 */
namespace Game.Input
{
    [Input]
    public sealed class LaneHoverExitComponent : Entitas.IComponent
    {
    }
}
