/*
 * Attaches IUnitView Unity components to game entities, storing each one as a UnitView entity
 * component.
 */
namespace Game.View.UnityComponents
{
    using Game.Unit;

    public class AddUnitViewSystem : AddComponentSystem<IUnitView>
    {
        public AddUnitViewSystem(Contexts contexts) : base(contexts)
        {
        }

        /// <summary>
        /// Narrows the base filter, so an entity must also be flagged as a unit or a building.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            return base.Filter(entity) && (entity.isUnit || entity.isBuilding);
        }

        protected override void AddComponent(GameEntity entity, IUnitView component)
        {
            entity.AddUnitView(component);
        }
    }
}
