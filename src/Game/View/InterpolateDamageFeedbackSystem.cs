/*
 * Recolors a damaged entity's render group from its flash timer. The Added collector fires both
 * when DamageFeedback is added and each time ReduceDamageFeedbackTimeSystem replaces it with a new
 * elapsed time. This produces one color update per timer tick.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Game.View
{
    public class InterpolateDamageFeedbackSystem : ReactiveSystem<GameEntity>
    {
        public InterpolateDamageFeedbackSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.DamageFeedback, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasDamageFeedback && entity.hasRenderGroup;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (var index = 0; index < entities.Count; index++)
            {
                var entity = entities[index];
                var damageFeedback = entity.damageFeedback;
                // TotalTime comes from the settings, so a zero duration would make this ratio
                // infinite or undefined.
                var normalizedTime = damageFeedback.ElapsedTime / damageFeedback.TotalTime;

                // A parabola that is 0 at the start and end of the flash and 1 halfway. At
                // normalized time 0.25 it is -4 * 0.0625 + 1 = 0.75. Past the end it goes
                // negative, which Color.Lerp clamps to plain white.
                var interpolationValue = -4 * (normalizedTime - 0.5f) * (normalizedTime - 0.5f) + 1;
                var newColor = Color.Lerp(Color.white, damageFeedback.FeedbackColor, interpolationValue);
                entity.renderGroup.Group.SetColor(newColor.r, newColor.g, newColor.b);
            }
        }
    }
}
