/*
 * Resolves each collected AreaDamage entity into Fire-effect Damage entities for every positioned
 * entity in the same lane that meets three conditions: it lies within the radius of the centre,
 * fits the target type, and is on the other side from the source. Damage falls off with the
 * squared distance and is rounded up. The area entity is then marked for destruction.
 * AttackDelaySystem creates these entities when an attack with a positive radius resolves.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Attack;
using Assets.Scripts.Utils;
using DeterministicSimulation;
using Entitas;

namespace Game.Attack
{
    public class AreaDamageSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _context;
        private readonly IGroup<GameEntity> _entitiesInLaneGroup;
        
        public AreaDamageSystem(Contexts contexts) : base(contexts.game)
        {
            _context = contexts.game;
            _entitiesInLaneGroup = contexts.game.GetGroup(
                Matcher<GameEntity>.AllOf(
                    GameMatcher.Position,
                    GameMatcher.LaneNumber
                )
            );
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AreaDamage);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasAreaDamage;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var areaDamageEntity in entities)
            {
                var areaDamage = areaDamageEntity.areaDamage;
                // Any entity with Position and LaneNumber can be hit, not only units.
                var entitiesInLane = _entitiesInLaneGroup.GetEntities();
                foreach (var entityInLane in entitiesInLane)
                {
                    // The area entity's isEnemy is copied from the attacker, so this check spares
                    // the attacker's own side.
                    if (CanDamageEntity(entityInLane, areaDamage) && areaDamageEntity.isEnemy != entityInLane.isEnemy)
                    {
                        var damageReceived = GetDamage(areaDamage.Position, entityInLane.position.Value, areaDamage.Radius, areaDamage.Damage);
                        _context.CreateEntity().AddDamage(damageReceived, entityInLane, Model.AttackType.Fire);
                    }
                }
                
                areaDamageEntity.isDestroying = true;
            }
        }
        
        private bool CanDamageEntity(GameEntity affectedEntity, AreaDamageComponent areaDamage)
        {
            return affectedEntity.laneNumber.Lane == areaDamage.Lane &&
                   IsEntityWithinRadius(areaDamage.Position, areaDamage.Radius, affectedEntity.position.Value) &&
                   CanAttackWithType(affectedEntity, areaDamage);
        }

        private bool IsEntityWithinRadius(fint center, fint radius, fint position)
        {
            // Both bounds are inclusive: a target exactly at centre plus radius still passes, but
            // the falloff gives it 0 damage.
            return position >= center - radius && position <= center + radius;
        }

        private bool CanAttackWithType(GameEntity affectedEntity, AreaDamageComponent areaDamage)
        {
            return areaDamage.AffectedUnitType == UnitTargetType.Both || 
                   (areaDamage.AffectedUnitType == UnitTargetType.Ground && !affectedEntity.isFlying) ||
                   (areaDamage.AffectedUnitType == UnitTargetType.Flying && affectedEntity.isFlying);
        }

        /// <summary>
        /// Example: max 100, radius 4, target 2 away gives 1 - 4/16 = 0.75, so 75 damage. At 3 away
        /// it gives 1 - 9/16 = 0.4375, so 43.75, rounded up to 44.
        /// </summary>
        private int GetDamage(fint centerPosition, fint position, fint radius, int maxDamage)
        {
            var distanceToCenter = position - centerPosition;
            var radiusSquared = radius * radius;
            var distanceToCenterSquared = distanceToCenter * distanceToCenter;
            // Clamping keeps the factor between 0 and 1. AttackDelaySystem builds area damage only
            // for a radius above zero, which keeps radiusSquared nonzero for those entities.
            var damagePercentage = Utils.MathUtils.Clamp(fint.one - distanceToCenterSquared / radiusSquared, fint.zero, fint.one);
            return (fint.CreateFromInt(maxDamage) * damagePercentage).Ceil().ToInt();
        }
    }
}
