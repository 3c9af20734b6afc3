/*
 * Copies newly set hero mood flags onto the entity's Unity Animator as the IsHappy and IsAngry
 * bool parameters. Entities without an animator are skipped by the filter.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Game.Hero
{
    public class RenderHeroAnimationSystem : ReactiveSystem<GameEntity>
    {
        /// <summary>
        /// These strings must match the bool parameter names in the animator controller.
        /// </summary>
        private const string ParameterIsHappy = "IsHappy";
        private const string ParameterIsAngry = "IsAngry";
        
        public RenderHeroAnimationSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.HeroAnimationParameters.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasHeroAnimationParameters && entity.hasAnimator;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                Animator animator = entity.animator.Animator;
                HeroAnimationParametersComponent parameters = entity.heroAnimationParameters;
                animator.SetBool(ParameterIsHappy, parameters.IsHappy);
                animator.SetBool(ParameterIsAngry, parameters.IsAngry);
            }
        }
    }
}
