/*
 * When a health component is added to an entity that is not yet dying, marks it dying if health is
 * zero or below. It keeps isDamageable set to the opposite of isDying.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.Health
{
    public class DeathSystem : Entitas.ReactiveSystem<GameEntity>
    {
        public DeathSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Entitas.Collector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Health.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasHealth && !entity.isDying;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0; i < entities.Count; i++)
            {
                var entity = entities[i];
                // For example, health 0 sets dying and clears damageable, while health 5 clears
                // dying and sets damageable.
                entity.isDying = entity.health.Value <= 0;
                entity.isDamageable = !entity.isDying;
            }
        }
    }
}
