/*
 * Groups the projectile systems in run order: firing creates projectiles, interpolation advances
 * them, and hit resolution then catches those whose time is up in the same pass.
 */
using Assets.Scripts.Game.Factory;
using Entitas;

namespace Game.Projectile
{
    public sealed class ProjectileSystems : Feature
    {
        public ProjectileSystems(Contexts contexts, IEntityFactory entityFactory) : base("Projectile Systems")
        {
            Add(new ProjectileFiringSystem(contexts, entityFactory));
            Add(new ProjectileInterpolationSystem(contexts));
            Add(new ProjectileHitSystem(contexts));
        }
    }
}
