/*
 * Moves projectiles forward once per simulation step. When a Step entity is collected, each
 * projectile's view is placed at the fraction of its flight completed so far, and then its elapsed
 * time is advanced by the step's fixed delta. Also defines the projectile view component and the
 * projectile data: elapsed time, travel time, and start and end points.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Game.Projectile
{
    public class ProjectileInterpolationSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _projectileGroup;

        public ProjectileInterpolationSystem(Contexts contexts) : base(contexts.game)
        {
            _projectileGroup = contexts.game.GetGroup(GameMatcher.Projectile);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasStep;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0; i < entities.Count; i++)
            {
                GameEntity gameEntity = entities[i];
                foreach (GameEntity projectile in _projectileGroup.GetEntities())
                {
                    // If several Step entities are collected at once, each one advances every
                    // projectile, so a projectile moves once per step entity.
                    InterpolateProjectile(projectile, gameEntity.step.FixedDeltaTime);
                }
            }
        }

        private void InterpolateProjectile(GameEntity projectile, fint fixedDeltaTime)
        {
            ProjectileComponent projectileComponent = projectile.projectile;
            fint elapsedTime = projectileComponent.ElapsedTime;
            fint travelTime = projectileComponent.TravelTime;
            
            if (projectile.hasProjectileView)
            {
                // The view is drawn for the elapsed time before this step's advance. For example,
                // with travel 1.0 and delta 0.1 the view shows 0.0, 0.1 ... 0.9, and after the
                // tenth step ElapsedTime reaches 1.0 for ProjectileHitSystem.
                float percentage = elapsedTime.ToFloat() / travelTime.ToFloat();
                projectile.projectileView.View.Interpolate(percentage, projectileComponent.From, projectileComponent.To);
            }
            // Replace keeps From, To and TravelTime, so only the elapsed time changes. It advances
            // even when there is no view.
            projectile.ReplaceProjectile(elapsedTime + fixedDeltaTime, travelTime, projectileComponent.From,projectileComponent.To);
        }
    }

	[Game]
	public sealed class ProjectileViewComponent : IComponent
	{
		public IProjectileView View;
	}

	public sealed class ProjectileComponent : IComponent
	{
		public fint ElapsedTime;
		public fint TravelTime;
		public UnityEngine.Vector3 From;
		public UnityEngine.Vector3 To;
	}
}
