/*
 * Applies a spawn rule to the game context using a SpawnUnitComponent.
 */
namespace Assets.Scripts.Game.Fight.Strategy
{
  public interface ISpawnStrategy
  {
    void Apply(GameContext context, SpawnUnitComponent spawnUnitComponent);
  }
}
