/*
 * Places the unit's configured number of spawned units on the spawn lane. Local units start at
 * position zero, while enemy units start at the battlefield length with their offsets mirrored. A
 * deploy strategy chosen for the unit definition supplies, for each spawned index, how far ahead
 * to start and a sub-lane offset. The entity factory then uses these to create each unit.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Deploy;
using Assets.Scripts.Game.Factory;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Fight.Strategy
{
    public class UnitSpawnStrategy : ISpawnStrategy
    {
        private readonly IEntityFactory _entityFactory;
        private readonly fint _battlefieldLength;
        private readonly IDeployStrategyResolver _deployStrategyResolver;

        public UnitSpawnStrategy(IEntityFactory entityFactory, fint battlefieldLength, IDeployStrategyResolver deployStrategyResolver)
        {
            _entityFactory = entityFactory;
            _battlefieldLength = battlefieldLength;
            _deployStrategyResolver = deployStrategyResolver;
        }

        public void Apply(GameContext context, SpawnUnitComponent spawnUnitComponent)
        {
            var unit = spawnUnitComponent.Unit;
            var position = fint.zero;
            int directionMultiply = 1;

            var unitDefinition = unit.UnitDefinition;
            
            // Enemy spawns mirror the offset, e.g. length 20 and StartAheadOffset 2 give position
            // 18, while a local spawn gets 0 + 2 = 2.
            if (spawnUnitComponent.Enemy)
            {
                position = _battlefieldLength;
                directionMultiply = -1;
            }

            var deployStrategy = _deployStrategyResolver.GetStrategyByUnitDefinition(unitDefinition, _battlefieldLength);

            // If SpawnedUnits is zero or negative, the loop creates no units.
            for (int i = 0; i < unitDefinition.Stats.SpawnedUnits; i++)
            {
                var deployConfig = deployStrategy.GetDeployConfig(i);
                var startAheadOffset = fint.CreateFromInt(directionMultiply*deployConfig.StartAheadOffset);
                _entityFactory.CreateUnit(unit, position + startAheadOffset, spawnUnitComponent.Enemy,
                    spawnUnitComponent.Lane, deployConfig.SubLaneOffset);
            }
        }
    }
}
