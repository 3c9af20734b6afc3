/*
 * Advances every damage flash timer once per batch of Step entities, using the fixed delta time of
 * the first step. Flashes whose elapsed time has passed their total are removed.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.View
{
    public class ReduceDamageFeedbackTimeSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _damageFeedbackGroup;

        public ReduceDamageFeedbackTimeSystem(Contexts contexts) : base(contexts.game)
        {
            _damageFeedbackGroup = contexts.game.GetGroup(GameMatcher.DamageFeedback);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasStep;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Only the first step in the batch is used, so several steps collected together
            // advance the timers by one delta.
            var stepEntity = entities[0];
            var dt = stepEntity.step.FixedDeltaTime;

            foreach (var feedbackEntity in _damageFeedbackGroup.GetEntities())
            {
                var currentTime = feedbackEntity.damageFeedback.ElapsedTime;
                // Removal needs elapsed time strictly above total. With total 0.25 and delta 0.1,
                // elapsed goes 0.1, 0.2 and 0.3, and the flash is removed on the fourth step. The
                // last color update therefore comes past the end, where the interpolation gives
                // white.
                if (currentTime > feedbackEntity.damageFeedback.TotalTime)
                {
                    feedbackEntity.RemoveDamageFeedback();
                }
                else
                {
                    var newTime = currentTime + dt.ToFloat();
                    feedbackEntity.ReplaceDamageFeedback(feedbackEntity.damageFeedback.FeedbackColor,
                        newTime, feedbackEntity.damageFeedback.TotalTime);
                }
            }
        }
    }
}
