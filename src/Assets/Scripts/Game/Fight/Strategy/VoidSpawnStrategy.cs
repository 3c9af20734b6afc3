/*
 * Spawn strategy whose Apply does nothing, so the request has no effect.
 */
namespace Assets.Scripts.Game.Fight.Strategy
{
    public class VoidSpawnStrategy : ISpawnStrategy
    {
        public void Apply(GameContext context, SpawnUnitComponent spawnUnitComponent)
        {
        }
    }
}
