/*
 * Counts down velocity buffs once per simulation step. Each entity that gains Step triggers one
 * pass over all buffed entities. The pass subtracts that step's fixed delta time from each buff's
 * remaining duration, keeping the multiplier unchanged.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;
using Game.Lane;

namespace Game.Velocity
{
    public class DecreaseVelocityBuffSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _group;

        public DecreaseVelocityBuffSystem(Contexts contexts) : base(contexts.game)
        {
            _group = contexts.game.GetGroup(GameMatcher.VelocityBuff);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var stepEntity in entities)
            {
                // With several Step entities in one batch, every duration is reduced once per
                // step.
                foreach (var velocityBuffEntity in _group.GetEntities())
                {
                    var velocityBuffComponent = velocityBuffEntity.velocityBuff;
                    // A buff is removed only on the pass after its duration reaches zero or below.
                    // With duration 0.05 and steps of 0.02, it goes to 0.03, 0.01 and -0.01, and
                    // is removed on the fourth step.
                    if (velocityBuffComponent.Duration <= fint.zero)
                    {
                        velocityBuffEntity.RemoveVelocityBuff();
                    }
                    else
                    {
                        velocityBuffEntity.ReplaceVelocityBuff(velocityBuffComponent.Duration - stepEntity.step.FixedDeltaTime,
                            velocityBuffComponent.Multiplier);
                    }
                }
            }
        }
    }
}
