/*
 * On every execute, multiplies the velocity of each entity that has both VelocityBuff and Velocity
 * by the buff's multiplier.
 */
using DeterministicSimulation;
using Entitas;
using Game.Lane;

namespace Game.Velocity
{
    public class ApplyVelocityBuffSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _group;

        public ApplyVelocityBuffSystem(Contexts contexts)
        {
            _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.VelocityBuff, GameMatcher.Velocity));
        }

        public void Execute()
        {
            foreach (var entity in _group.GetEntities())
            {
                ApplyVelocityBuff(entity);
            }
        }

        private void ApplyVelocityBuff(GameEntity buffedEntity)
        {
            var multiplier = buffedEntity.velocityBuff.Multiplier;
            // A multiplier of one is skipped so Velocity is not replaced, and its change events do
            // not fire, for no change. Because ResetVelocitySystem restores the base velocity
            // earlier in the same feature, buffs do not compound across steps.
            if (multiplier != fint.one)
            {
                buffedEntity.ReplaceVelocity(buffedEntity.velocity.Value * multiplier);
            }
        }
    }
}
