/*
 * Turns each collected DamageAllUnits request into one Damage entity, with the Fire effect, per
 * unit whose lane matches and whose flying state fits the target type. The request is then marked
 * for destruction. Targets come from the group of entities with both Unit and LaneNumber. Unlike
 * AreaDamageSystem, there is no side check and no falloff: every matching unit takes the full
 * amount.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
    public class DamageAllUnitsSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _group;
        private readonly GameContext _context;
        
        public DamageAllUnitsSystem(Contexts contexts) : base(contexts.game)
        {
            _context = contexts.game;
            _group = contexts.game.GetGroup(
                Matcher<GameEntity>.AllOf(
                    GameMatcher.Unit,
                    GameMatcher.LaneNumber
                )
            );
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.DamageAllUnits);
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var damageEntity in entities)
            {
                var unitGroup = _group.GetEntities();
                foreach (var unit in unitGroup)
                {
                    if (CanAttackUnit(unit, damageEntity))
                    {
                        // Each hit becomes a separate Damage entity, so the actual health change
                        // happens wherever Damage components are processed.
                        _context.CreateEntity().AddDamage(damageEntity.damageAllUnits.Damage, unit, Model.AttackType.Fire);
                    }
                }
                // The request is destroyed whether or not any unit matched, so each request
                // applies only once.
                damageEntity.isDestroying = true;
            }
        }
        
        private bool CanAttackUnit(GameEntity unit, GameEntity damage)
        {
            var damageComponent = damage.damageAllUnits;
            return IsInLane(unit, damageComponent.Lane) && CanAttackWithType(unit, damageComponent);
        }

        private bool IsInLane(GameEntity unit, int lane)
        {
            return unit.laneNumber.Lane == lane;
        }

        /// <summary>
        /// Both hits every unit, Ground hits only non-flying units, Flying hits only flying units,
        /// and any other value hits none.
        /// </summary>
        private bool CanAttackWithType(GameEntity unit, DamageAllUnitsComponent damage)
        {
            return damage.AffectedUnitType == UnitTargetType.Both || 
                   (damage.AffectedUnitType == UnitTargetType.Ground && !unit.isFlying) ||
                   (damage.AffectedUnitType == UnitTargetType.Flying && unit.isFlying);
        }
    }
}
