/*
 * Attaches the IProjectileView found on a new view to the entity. It does so only for entities
 * that already have Projectile when the view is added, which the extra filter condition checks.
 */
using Game.Projectile;
using UnityEngine;

namespace Game.View.UnityComponents
{
    public class AddProjectileViewSystem : AddComponentSystem<IProjectileView>
    {

        public AddProjectileViewSystem(Contexts contexts) : base(contexts)
        {
        }

        protected override bool Filter(GameEntity entity)
        {
            return base.Filter(entity) && entity.hasProjectile;
        }

        protected override void AddComponent(GameEntity entity, IProjectileView component)
        {
            entity.AddProjectileView(component);
        }
    }
}
