/*
 * Each execute asks the health bar of every entity that also has a view to update its position.
 */
using Entitas;

namespace Game.HealthBar
{
    public class UpdateHealthBarPositionSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _group;

        public UpdateHealthBarPositionSystem(Contexts contexts)
        {
            _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.HealthBar, GameMatcher.View));
        }

        public void Execute()
        {
            foreach (var entity in _group.GetEntities())
            {
                entity.healthBar.HealthBarView.UpdatePosition();
            }
        }
    }
}
