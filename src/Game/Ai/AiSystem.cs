/*
 * For each added step entity, calls Update on the AI strategy of every player entity that has the
 * Ai, PlayerGem and Player components, passing the step's fixed delta and the entity itself. A
 * player lacking any of the three is not driven.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.Ai
{
    public class AiSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _aiGroup;

        public AiSystem(Contexts contexts) : base(contexts.game)
        {
            _aiGroup = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Ai, GameMatcher.PlayerGem, GameMatcher.Player));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            // Drops a collected entity that no longer has its Step component by the time the
            // system executes.
            return entity.hasStep;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity step in entities)
            {
                foreach (GameEntity entity in _aiGroup.GetEntities())
                {
                    entity.ai.AiStrategy.Update(step.step.FixedDeltaTime, entity);
                }
            }
        }
    }
}
