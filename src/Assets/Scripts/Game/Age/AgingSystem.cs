/*
 * Advances the Age of every entity that has one by the fixed delta of each newly added step
 * entity; if several steps are collected before one execution, every one of their deltas is added.
 */
using Entitas;
using System.Collections.Generic;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Age
{
    public class AgingSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _ages;

        public AgingSystem(Contexts contexts) : base(contexts.game)
        {
            _ages = contexts.game.GetGroup(GameMatcher.Age);
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var step in entities)
            {
                Age(step.step.FixedDeltaTime);
            }
        }

        /// <summary>
        /// ReplaceAge raises a replace event that the Age and MaxAge collector of MaxAgeSystem
        /// receives as Added, so the age limit is checked again after each increment.
        /// </summary>
        public void Age(fint amount)
        {
            // GetEntities returns a snapshot array, so the loop is not disturbed if group
            // membership changes.
            foreach (GameEntity entity in _ages.GetEntities())
            {
                entity.ReplaceAge(entity.age.Age + amount);
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }
    }
}
