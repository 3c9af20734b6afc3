/*
 * Names the asset whose pooled GameObject becomes the entity's view.
 */
using Entitas;

namespace Assets.Scripts.Game.View
{
    [Game]
    public sealed class ResourceComponent : IComponent
    {
        public string Name;
    }
}
