/*
 * Attaches the IArenaView implementation found on a new view's GameObject to the entity as its
 * ArenaView component.
 */
using Game.Arena;

namespace Game.View.UnityComponents
{
    public class AddArenaViewSystem : AddComponentSystem<IArenaView>
    {
        public AddArenaViewSystem(Contexts contexts) : base(contexts)
        {
        }

        protected override void AddComponent(GameEntity entity, IArenaView component)
        {
            entity.AddArenaView(component);
        }
    }
}
