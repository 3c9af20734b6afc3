/*
 * Each execute pushes the current health value into the health bar of every entity that has both
 * components.
 */
using Entitas;

namespace Game.HealthBar
{
    public class UpdateHealthBarValueSystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _group;

        public UpdateHealthBarValueSystem(Contexts contexts)
        {
            _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.HealthBar, GameMatcher.Health));
        }

        public void Execute()
        {
            foreach (var entity in _group.GetEntities())
            {
                if (!entity.hasHealthBar)
                {
                    continue;
                }
                
                entity.healthBar.HealthBarView.SetValue(entity.health.Value);
            }
        }
    }
}
