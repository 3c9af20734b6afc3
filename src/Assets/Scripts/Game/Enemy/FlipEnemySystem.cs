/*
 * Mirrors enemy movement along the lane. Each time the Enemy flag is added to an entity, its
 * velocity and range are negated if it has them, so enemy units travel and reach in the opposite
 * direction.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Enemy
{
    public class FlipEnemySystem : ReactiveSystem<GameEntity>
    {
        public FlipEnemySystem(Contexts contexts) : base(contexts.game) { }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Enemy, GroupEvent.Added);
        }

        /// <summary>
        /// Every collected entity is processed; the collector only yields entities whose Enemy flag
        /// was added, and a flag removed and added again flips the values a second time.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity entity in entities)
            {
                if (entity.hasVelocity)
                {
                    // Multiplying by fixed-point -1 keeps the value deterministic; e.g. speed 2
                    // becomes -2.
                    entity.velocity.Value *= fint.CreateFromInt(-1);
                }

                if (entity.hasRange)
                {
                    entity.range.Range *= fint.CreateFromInt(-1);
                }
            }
        }
    }
}
