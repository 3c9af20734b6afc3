/*
 * Copies WorldPosition into the view's world-space transform position when an entity has both View
 * and WorldPosition. Replacing either component triggers the copy again. This differs from the
 * lane system, which writes local position.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.View
{
    public sealed class RenderWorldPositionSystem : ReactiveSystem<GameEntity>
    {
        public RenderWorldPositionSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(Matcher<GameEntity>.AllOf(
                GameMatcher.View,
                GameMatcher.WorldPosition
            ), GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasView && entity.hasWorldPosition;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            entities.ForEach(RenderWorldPosition);
        }

        private void RenderWorldPosition(GameEntity entity)
        {
            entity.view.GameObject.transform.position = entity.worldPosition.Value;
        }
    }
}
