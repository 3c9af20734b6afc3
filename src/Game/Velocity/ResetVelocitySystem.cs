/*
 * On every execute, rebuilds each entity's velocity from its base velocity, which clears the
 * multiplier applied on the previous step.
 */
using DeterministicSimulation;
using Entitas;
using Game.Lane;

namespace Game.Velocity
{
    public class ResetVelocitySystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _group;

        public ResetVelocitySystem(Contexts contexts)
        {
            _group = contexts.game.GetGroup(GameMatcher.BaseVelocity);
        }

        public void Execute()
        {
            foreach (var entity in _group.GetEntities())
            {
                ResetVelocity(entity);
            }
        }

        private void ResetVelocity(GameEntity entity)
        {
            var velocity = entity.baseVelocity.Value;
            // Enemies move the opposite way, so a base velocity of 2 becomes -2.
            velocity = entity.isEnemy ? velocity * fint.CreateFromInt(-1) : velocity;

            // Replaces only when Velocity is missing or different, so no change events fire when
            // it already matches.
            if (!entity.hasVelocity || entity.velocity.Value != velocity)
            {
                entity.ReplaceVelocity(velocity);
            }
        }
    }
}
