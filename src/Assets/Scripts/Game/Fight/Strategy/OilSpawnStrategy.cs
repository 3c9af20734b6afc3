/*
 * Spawns an oil effect in two parts: a projectile visual at the midpoint of the spawn lane, and a
 * separate entity carrying a velocity buff for all units on that lane. The buff is built from the
 * unit's duration and speed multiplier. The visual starts at age zero with a max age of three.
 */
using Assets.Scripts.Extensions;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Fight.Strategy
{
    public class OilSpawnStrategy : ISpawnStrategy
    {
        private const string ProjectilesDirectoryName = "Projectiles/";
        private readonly fint _battlefieldLength;

        public OilSpawnStrategy(fint battlefieldLength)
        {
            _battlefieldLength = battlefieldLength;
        }

        public void Apply(GameContext context, SpawnUnitComponent spawnUnitComponent)
        {
            var unit = spawnUnitComponent.Unit;
            var unitStats = unit.GetStats();

            // The midpoint is half the battlefield length, e.g. a length of 20 gives position 10.
            var position = _battlefieldLength / fint.two;

            var projectileEntity = context.CreateEntity();
            // The resource path is the projectiles folder followed by the unit definition's code.
            projectileEntity.AddResource(ProjectilesDirectoryName + unit.UnitDefinition.Code);
            projectileEntity.AddPosition(position);
            projectileEntity.AddAge(fint.zero);
            projectileEntity.AddMaxAge(fint.three);
            projectileEntity.AddLaneNumber(spawnUnitComponent.Lane);

            // The buff lives on its own entity, which gets none of the age components given to the
            // visual.
            var oilHeroEntity = context.CreateEntity();
            oilHeroEntity.AddBuffAllUnitsVelocity(unitStats.Duration, unitStats.SpeedMultiplier,
                spawnUnitComponent.Lane);

            context.PlaySound(Sound.SoundsId.SpawnOil, false);
        }
    }
}
