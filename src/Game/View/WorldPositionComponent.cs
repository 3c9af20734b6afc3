/*
 * Entity component that holds a world-space position as a Vector3.
 */
namespace Game.View
{
    using Entitas;
    using UnityEngine;

    [GameAttribute]
    public sealed class WorldPositionComponent : IComponent
    {
        public Vector3 Value;
    }
}
