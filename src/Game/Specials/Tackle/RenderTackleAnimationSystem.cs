/*
 * Mirrors Tackle into the unit's animator. Whenever Tackle is added or removed, the "tackling"
 * bool is set to whether the entity now has it.
 */
using Entitas;
using UnityEngine;

namespace Game.Specials.Tackle
{
    public class RenderTackleAnimationSystem : ReactiveSystem<GameEntity>
    {
        private const string ParameterTackling = "tackling";
        public RenderTackleAnimationSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Tackle.AddedOrRemoved());
        }

        protected override bool Filter(GameEntity entity)
        {
            // Entities missing an animator, attack timing or action are skipped and not revisited
            // until Tackle changes again.
            return entity.hasAnimator && entity.hasAttackTiming && entity.hasAction;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            foreach (GameEntity entity in entities)
            {
                var animator = entity.animator.Animator;
                // Reading hasTackle, rather than the kind of trigger, gives the right value for
                // both additions and removals.
                animator.SetBool(ParameterTackling, entity.hasTackle);
            }
        }
    }
}
