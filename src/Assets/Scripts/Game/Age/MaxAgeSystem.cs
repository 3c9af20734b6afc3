/*
 * Flags an entity for destruction once its Age reaches its MaxAge. The collector fires whenever an
 * entity holding both components gets either one added or replaced, so every Age increment from
 * AgingSystem is checked again.
 */
using Entitas;
using System.Collections.Generic;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Age
{
    public class MaxAgeSystem : ReactiveSystem<GameEntity>
    {
        public MaxAgeSystem(Contexts contexts) : base(contexts.game) { }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(Matcher<GameEntity>.AllOf(GameMatcher.Age, GameMatcher.MaxAge), GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasAge && entity.hasMaxAge;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                // Because the comparison is >=, an effect with max age one is flagged on the step
                // where its age reaches exactly one.
                if (entity.age.Age >= entity.maxAge.MaxAge)
                {
                    entity.isDestroying = true;
                }
            }
        }
    }
}
