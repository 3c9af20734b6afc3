/*
 * Spawns a projectile when a unit becomes ready to attack with a delayed ranged attack. A
 * collected entity passes the filter only if it has the required components, a first victim with a
 * position and a view, a unit view that has a projectile, and a positive attack delay. Each entity
 * that passes gets a projectile from the entity factory, aimed at that victim's current scene
 * position.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Factory;
using DeterministicSimulation;
using Entitas;
using UnityEngine;

namespace Game.Projectile
{
    public class ProjectileFiringSystem : ReactiveSystem<GameEntity>
    {
        private readonly IEntityFactory _entityFactory;

        public ProjectileFiringSystem(Contexts contexts, IEntityFactory entityFactory) : base(contexts.game)
        {
            _entityFactory = entityFactory;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AttackReady, GroupEvent.Added);
        }

        /// <summary>
        /// A unit can have many victims, but only the first is aimed at. It must still have a
        /// position and a view.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            // The component checks come first, so through && short-circuiting CanFireProjectile,
            // which reads attackReady and unitView, is reached only when both exist.
            return entity.hasAttackReady && entity.hasPosition && entity.hasLaneNumber && entity.hasUnitView &&
                   entity.hasAttackDamage && CanFireProjectile(entity);
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0; i < entities.Count; i++)
            {
                FireProjectile(entities[i]);
            }
        }

        private void FireProjectile(GameEntity attacker)
        {
            Game.Unit.IUnitView unitView = attacker.unitView.View;
            string projectileName = unitView.GetProjectileName();
            GameEntity victim = attacker.attackReady.Victims[0];
            Vector3 origin = unitView.GetProjectileOrigin();
            // The target comes from the victim GameObject's transform position, which is a float
            // Vector3 rather than the fixed-point position component.
            Vector3 to = victim.view.GameObject.transform.position;
            // The delay, which the filter guarantees is positive, goes to the factory along with
            // the attacker's side.
            fint attackDelay = attacker.hasAttackDamage ? attacker.attackDamage.Delay : fint.zero;
            _entityFactory.CreateProjectile(projectileName, origin, to, attacker.isEnemy,
                attackDelay);
        }

        private bool CanFireProjectile(GameEntity attacker)
        {
            IList<GameEntity> victims = attacker.attackReady.Victims;
            // A zero or negative delay fails this test, so such attacks create no projectile here.
            return victims != null && victims.Count > 0 && victims[0].hasPosition && victims[0].hasView && attacker.unitView.View.HasProjectile() && attacker.hasAttackDamage && attacker.attackDamage.Delay > fint.zero;
        }
    }
}
