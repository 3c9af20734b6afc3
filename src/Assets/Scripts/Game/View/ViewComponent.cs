/*
 * Entity component that links a game entity to its Unity GameObject.
 */
namespace Assets.Scripts.Game.View
{
    using Entitas;
    using UnityEngine;

    [GameAttribute]
    public sealed class ViewComponent : IComponent
    {
        public GameObject GameObject;
    }
}
