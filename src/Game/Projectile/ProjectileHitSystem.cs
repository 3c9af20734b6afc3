/*
 * Resolves projectiles whose flight time has run out. Each tick, every projectile entity is
 * checked. Once elapsed time reaches travel time, its view is told of the hit, the hit sound
 * plays, an optional hit-effect entity is spawned, and the Projectile component is removed so the
 * hit can never happen twice. Views that persist after a hit get an age limit; all others are
 * flagged for destruction.
 */
using Assets.Scripts.Extensions;
using DeterministicSimulation;
using Entitas;
using UnityEngine;

namespace Game.Projectile
{
    public class ProjectileHitSystem : IExecuteSystem
    {

        private const string EffectsDirectory = "Effects/";
        private readonly IGroup<GameEntity> _projectileGroup;
        private readonly GameContext _gameContext;

        public ProjectileHitSystem(Contexts contexts)
        {
            _gameContext = contexts.game;
            _projectileGroup = contexts.game.GetGroup(GameMatcher.Projectile);
        }

        public void Execute()
        {
            // GetEntities gives a snapshot array, so removing Projectile from an entity inside
            // this loop is allowed.
            foreach (GameEntity projectile in _projectileGroup.GetEntities())
            {
                ExecuteProjectileHit(projectile);
            }
        }

        private void ExecuteProjectileHit(GameEntity projectile)
        {
            ProjectileComponent projectileComponent = projectile.projectile;
            fint elapsedTime = projectileComponent.ElapsedTime;
            fint travelTime = projectileComponent.TravelTime;

            // The projectile is still in flight. ProjectileInterpolationSystem advances
            // ElapsedTime on each step.
            if (elapsedTime < travelTime)
            {
                return;
            }
            
            if (projectile.hasProjectileView)
            {
                projectile.projectileView.View.OnHit();
                _gameContext.PlaySound(projectile.projectileView.View.GetHitSound(), false);
                SpawnProjectileHitEffect(projectile);
                
                if (projectile.projectileView.View.IsPersistedAfterHit())
                {
                    // A persisting projectile gets a fresh Age and a MaxAge equal to its travel
                    // time.
                    projectile.AddAge(fint.zero);
                    projectile.AddMaxAge(travelTime);
                }                
            }
            // The projectile is destroyed unless a view exists and asks to persist. Without a
            // view, it is always destroyed.
            projectile.isDestroying = !projectile.hasProjectileView || !projectile.projectileView.View.IsPersistedAfterHit();
            projectile.RemoveProjectile();
        }
        
        private void SpawnProjectileHitEffect(GameEntity projectileEntity)
        {
            IProjectileView projectileView = projectileEntity.projectileView.View;

            // An effect is spawned only when there is a scene object to place it at and a
            // configured hit effect; otherwise nothing is spawned.
            if (!projectileEntity.hasView || !projectileView.HasHitEffect())
            {
                return;
            }
            
            GameEntity effect = _gameContext.CreateEntity();
            // The effect is loaded by resource path, so an effect named Spark becomes
            // Effects/Spark. It lives up to a MaxAge of one, and its rotation is the projectile's
            // yaw truncated to whole degrees.
            effect.AddResource(EffectsDirectory + projectileView.GetHitEffectName());
            effect.AddAge(fint.zero);
            effect.AddMaxAge(fint.one);
            effect.AddWorldPosition(projectileEntity.view.GameObject.transform.position);
            effect.AddRotation((int)projectileEntity.view.GameObject.transform.eulerAngles.y);
        }
    }
}
