/*
 * Runs queued actions after a delay measured in simulation time. On each added Step it lowers the
 * Delay of every DelayedAction entity by the step's fixed delta. Once the delay reaches zero or
 * below, it invokes the action with the game context and flags the entity for destruction.
 */
using DeterministicSimulation;
using Entitas;
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.Game.Time
{
    public class DelayedActionSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _context;
        private readonly IGroup<GameEntity> _delayedActionGroup;

        public DelayedActionSystem(Contexts contexts) : base(contexts.game)
        {
            _context = contexts.game;
            _delayedActionGroup = contexts.game.GetGroup(GameMatcher.DelayedAction);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasStep;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity step in entities)
            {
                fint deltaTime = step.step.FixedDeltaTime;
                foreach (GameEntity delayedActionEntity in _delayedActionGroup.GetEntities())
                {
                    delayedActionEntity.ReplaceDelayedAction(
                        delayedActionEntity.delayedAction.Delay - deltaTime,
                        delayedActionEntity.delayedAction.Action);

                    // The check reads the component just replaced, so it sees the lowered delay.
                    // For example, Delay 1 with a delta of 0.25 fires on the fourth step.
                    if (delayedActionEntity.delayedAction.Delay <= fint.zero)
                    {
                        delayedActionEntity.delayedAction.Action(_context);
                        delayedActionEntity.isDestroying = true;
                    }
                }
            }
        }
    }
}
