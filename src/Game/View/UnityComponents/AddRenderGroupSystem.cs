/*
 * Attaches the IRenderGroup found on a new view to the entity as RenderGroup. The depth ordering
 * and damage flash systems then read it.
 */
using Game.Render;

namespace Game.View.UnityComponents
{
    public class AddRenderGroupSystem : AddComponentSystem<IRenderGroup>
    {
        public AddRenderGroupSystem(Contexts contexts) : base(contexts)
        {
        }

        protected override void AddComponent(GameEntity entity, IRenderGroup component)
        {
            entity.AddRenderGroup(component);
        }
    }
}
