/*
 * Removes the health bar component from entities that become dying. The container view handles
 * that removal by returning the view to its pool.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.HealthBar
{
    public class RemoveHealthBarPooledViewSystem : Entitas.ReactiveSystem<GameEntity>
    {
        public RemoveHealthBarPooledViewSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Entitas.Collector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Dying.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            // Both flags are rechecked, so entities that are no longer dying, or that have no bar,
            // are skipped.
            return entity.hasHealthBar && entity.isDying;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                entity.RemoveHealthBar();
            }
        }
    }
}
