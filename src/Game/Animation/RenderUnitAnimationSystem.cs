/*
 * Pushes each unit's current Action into its Unity Animator whenever an entity gains, or has
 * replaced, an Action or Animator while holding both. Walk sets speed 10 and clears attacking,
 * assigning a random animation offset once. Idle sets speed 0 and attacking true. Dead zeroes
 * speed and health. Fight sets attacking from the presence of AttackWindUp and, in the Attack
 * state, rescales the clip to last exactly the wind-up time. Parameters are set by name on the
 * animator.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Unit;
using DeterministicSimulation;
using Entitas;
using UnityEngine;

namespace Game.Animation
{
    public class RenderUnitAnimationSystem : ReactiveSystem<GameEntity>
    {
        /// <summary>
        /// Used only to draw the walk animation offset.
        /// </summary>
        private readonly System.Random _random;
 
        private const string StateAttack = "Attack";
        private const string ParameterSpeed = "speed";
        private const string ParameterAttacking = "attacking";
        private const string ParameterHealth = "health";
        private const string ParameterSpeedMultiplier = "attackSpeedMultiplier";
        private const string Animationoffset = "animationOffset";
        
        public RenderUnitAnimationSystem(Contexts contexts) : base(contexts.game)
        {
            _random = new System.Random();
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(Matcher<GameEntity>.AllOf(
                GameMatcher.Action,
                GameMatcher.Animator
                ));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasAction && entity.hasAnimator;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                var animator = entity.animator.Animator;
                switch (entity.action.Action)
                {
                    case Action.Walk:
                        // The offset is set only while still near zero, so a unit keeps one random
                        // offset across later Walk actions.
                        if (AnimatorOffsetIsZero(animator))
                        {
                            float animationOffset = (float)_random.NextDouble();
                            animator.SetFloat(Animationoffset, animationOffset);
                        }
                        animator.SetInteger(ParameterSpeed, 10);
                        animator.SetBool(ParameterAttacking, false);
                        break;
                    case Action.Idle:
                        animator.SetInteger(ParameterSpeed, 0);
                        animator.SetBool(ParameterAttacking, true);
                        break;
                    case Action.Dead:
                        animator.SetInteger(ParameterSpeed, 0);
                        animator.SetInteger(ParameterHealth, 0);
                        break; 
                    case Action.Fight:
                        // Read at the moment the Action or Animator was set. A wind-up added or
                        // removed later does not rerun this system by itself.
                        var isAttacking = entity.hasAttackWindUp;
                        animator.SetInteger(ParameterSpeed, 0);
                        animator.SetBool(ParameterAttacking, isAttacking);
                        if (isAttacking)
                        {
                            var attackStateInfo = animator.GetCurrentAnimatorStateInfo(0);
                            // A positive wind-up avoids dividing by zero. Layer 0 must already be
                            // in the Attack state, otherwise the clip length read would belong to
                            // another state.
                            if (entity.hasAttackTiming && entity.attackTiming.WindUp > fint.zero && attackStateInfo.IsName(StateAttack))
                            {
                                // Example: a 1.2 s length with speed 1 and multiplier 1, against a
                                // 0.6 wind-up, gives 1.2 / 0.6 = 2. The clip then plays twice as
                                // fast and ends with the wind-up.
                                var animationLength = attackStateInfo.length * attackStateInfo.speedMultiplier *
                                                      attackStateInfo.speed;
                                var newAnimatorSpeed = animationLength / entity.attackTiming.WindUp.ToFloat();
                                animator.SetFloat(ParameterSpeedMultiplier, newAnimatorSpeed);
                            }
                        }
                        break;
                }
            }
        }

        private static bool AnimatorOffsetIsZero(Animator animator)
        {
            // Anything within 0.01 of zero counts as unset, so a drawn offset below 0.01 is
            // replaced on the next Walk.
            return Utils.MathUtils.NearlyEquals(animator.GetFloat(Animationoffset), 0f, 0.01f);
        }
    }
}
