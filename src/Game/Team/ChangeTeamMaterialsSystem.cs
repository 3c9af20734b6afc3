/*
 * Applies team colours when TeamMaterials is added. Enemy entities get the red material and all
 * others get blue, set on their render group.
 */
using Entitas;

namespace Game.Team
{
    public class ChangeTeamMaterialsSystem : ReactiveSystem<GameEntity>
    {
        public ChangeTeamMaterialsSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.TeamMaterials.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            // An entity with no render group yet is skipped and is not retried unless
            // TeamMaterials is added again.
            return entity.hasTeamMaterials && entity.hasRenderGroup;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            foreach (GameEntity entity in entities)
            {
                var materials = entity.teamMaterials.Materials;
                entity.renderGroup.Group.SetMaterial(entity.isEnemy ? materials.RedTeamMaterial : materials.BlueTeamMaterial);
            }
        }
    }
}
