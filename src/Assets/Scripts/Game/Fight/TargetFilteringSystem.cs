/*
 * Narrows an entity's freshly added collision list down to the entities it may attack. A target
 * qualifies if it is on the opposing team and matches the attacker's target type against its
 * flying flag; buildings always qualify on type. If nothing remains, the collision info is
 * removed; otherwise it is replaced with the filtered list. Only entities that also have a target
 * type are processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Entitas;

namespace Assets.Scripts.Game.Fight
{
    public class TargetFilteringSystem : Entitas.ReactiveSystem<GameEntity>
    {
        public TargetFilteringSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Entitas.Collector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.CollisionInfo.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasCollisionInfo && entity.hasTargetType;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var unit in entities)
            {
                // ToList materialises the filtered targets into a new list, which then becomes the
                // component's value.
                var validUnits = unit.collisionInfo.Collisions
                    .Where(otherUnit => CanTargetUnit(unit, otherUnit)).ToList();

                if (validUnits.Count == 0)
                {
                    // Removing the component instead of storing an empty list leaves an entity
                    // with no valid target holding no collision info at all.
                    unit.RemoveCollisionInfo();
                }
                else
                {
                    unit.ReplaceCollisionInfo(validUnits);
                }
            }
        }

        private bool CanTargetUnit(GameEntity unit, GameEntity otherUnit)
        {
            // Collisions with same-team entities are always dropped, whatever the target type.
            return unit.isEnemy != otherUnit.isEnemy
                   && CanAttackWithType(unit.targetType.Type, otherUnit);
        }

        private bool CanAttackWithType(UnitTargetType targetType, GameEntity otherUnit)
        {
            // Buildings can always be targeted, and Both allows any target.
            return otherUnit.isBuilding
                   || targetType == UnitTargetType.Both
                   || (targetType == UnitTargetType.Flying && otherUnit.isFlying)
                   || (targetType == UnitTargetType.Ground && !otherUnit.isFlying);
        }
    }
}
