/*
 * Handles a SpawnUnit request by dropping a bomb. It creates a bomb entity at the target position
 * whose age limit equals the projectile travel time. A delayed action then fires after that same
 * time and creates splash damage, an explosion effect and a sound. For the enemy side, positions
 * are mirrored along the battlefield.
 */
using System;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Extensions;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.Time;
using DeterministicSimulation;
using Domain.Model;
using Random = System.Random;

namespace Assets.Scripts.Game.Fight.Strategy
{
    public class BombSpawnStrategy : ISpawnStrategy
    {
        private readonly IEntityFactory _entityFactory;
        private readonly fint           _battlefieldLength;

        public BombSpawnStrategy(IEntityFactory entityFactory, fint battlefieldLength)
        {
            _entityFactory = entityFactory;
            _battlefieldLength = battlefieldLength;
        }

        public void Apply(GameContext context, SpawnUnitComponent spawnUnitComponent)
        {
            // Enemy positions are mirrored: with a length of 20 and a position of 5, an enemy bomb
            // lands at 15.
            fint position = spawnUnitComponent.Enemy ? _battlefieldLength - spawnUnitComponent.Position : spawnUnitComponent.Position;
            IUnitStats stats = spawnUnitComponent.Unit.GetStats();
            // Stats are read into locals now, and the explosion lambda captures these values.
            int damage = stats.Damage;
            fint radius = stats.AffectedRadius;
            fint projectileTravelTime = stats.ProjectileTravelTime;
            int lane = spawnUnitComponent.Lane;
            UnitTargetType targetType = stats.TargetType;

            GameEntity bomb = context.CreateEntity();
            bomb.AddPosition(position);
            bomb.AddResource("Projectiles/" + spawnUnitComponent.Unit.GetCode());
            bomb.AddLaneNumber(spawnUnitComponent.Lane);
            bomb.AddAge(fint.zero);
            bomb.AddMaxAge(projectileTravelTime );
            bomb.isEnemy = spawnUnitComponent.Enemy;
            
            // The delay equals the bomb's MaxAge, so damage is created when the bomb's age limit
            // is reached; the side is read from the bomb entity when the action fires.
            _entityFactory.CreateDelayedAction(projectileTravelTime, gameContext => OnBombExplosion(gameContext, damage, position, radius, lane, targetType, bomb));
            context.PlaySound(Sound.SoundsId.SpawnBomb, false);
        }

        private void OnBombExplosion(GameContext gameContext, int damage, fint position, fint radius, int lane, UnitTargetType targetType, GameEntity bombEntity)
        {
            _entityFactory.CreateSplashDamage(damage, position, radius, lane, targetType, bombEntity.isEnemy);
            gameContext.CreateAttackEffect(Model.AttackType.BombExplosion, bombEntity);
            gameContext.PlaySound(Sound.SoundsId.BigExplosion, false);
        }
    }
}
