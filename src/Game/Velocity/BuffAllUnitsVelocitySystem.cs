/*
 * Turns a lane-wide velocity buff event into per-unit buffs. When an entity gains
 * BuffAllUnitsVelocity, each unit with LaneNumber and Velocity in the event's lane gets its
 * VelocityBuff replaced with the event's duration and multiplier. A newer buff therefore overrides
 * an older one rather than stacking on it.
 */
using System.Collections.Generic;
using Entitas;
using Game.Lane;

namespace Game.Velocity
{
    public class BuffAllUnitsVelocitySystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _group;

        public BuffAllUnitsVelocitySystem(Contexts contexts)
            : base(contexts.game)
        {
            _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
                GameMatcher.Unit,
                GameMatcher.LaneNumber,
                GameMatcher.Velocity));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.BuffAllUnitsVelocity, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                // The unit group is read again for each event, so two events in one batch for the
                // same lane leave the later event's values.
                foreach (var buffEntity in _group.GetEntities())
                {
                    var buffEvent = entity.buffAllUnitsVelocity;
                    if (buffEntity.laneNumber.Lane == buffEvent.Lane)
                    {
                        buffEntity.ReplaceVelocityBuff(buffEvent.Duration, buffEvent.Multiplier);
                    }
                }

                // The event entity is flagged for destruction even when no unit matched its lane,
                // so each event applies once.
                entity.isDestroying = true;
            }
        }
    }
}
