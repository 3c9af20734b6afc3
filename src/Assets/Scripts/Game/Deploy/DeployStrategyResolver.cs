/*
 * Chooses a unit's deploy strategy from how many units it spawns, and wraps that strategy in
 * CustomAheadOffsetDeployStrategy when the unit has a positive spawn offset. The constructor
 * builds three strategies once: a random sub-lane from four options, two units at 0.2 and 0.8, and
 * three units at 0, at 0.5 pushed ahead by StartAheadOffset, and at 1. A strategy is looked up at
 * index units minus one, and the same instances are returned for every call.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Deploy
{
    public class DeployStrategyResolver : IDeployStrategyResolver
    {
        private readonly List<IDeployStrategy> _deployStrategies;
        private readonly IUnitDeployConfigFactory _deployConfigFactory;
        private const int StartAheadOffset = 50;

        public DeployStrategyResolver(Random random, IUnitDeployConfigFactory deployConfigFactory)
        {
            _deployConfigFactory = deployConfigFactory;

            _deployStrategies = new List<IDeployStrategy>();
            _deployStrategies.Add(new RandomDeployStrategy(new[]{0.2f, 0.4f, 0.6f, 0.8f}, random));
            _deployStrategies.Add(new ManualDeployStrategy(new List<UnitDeployConfig> {deployConfigFactory.Create(0.2f, 0),  deployConfigFactory.Create(0.8f,0) }));
            _deployStrategies.Add(new ManualDeployStrategy(new List<UnitDeployConfig> {deployConfigFactory.Create(0, 0),  deployConfigFactory.Create(0.5f,StartAheadOffset), deployConfigFactory.Create(1,0) }));
        }

        public IDeployStrategy GetStrategyByUnitDefinition(UnitDefinition unitDefinition, fint battleFieldLength)
        {
            var unitsAmount = unitDefinition.Stats.SpawnedUnits;

            // Rejecting zero and negative counts keeps the index units minus one from going below
            // zero.
            if (unitsAmount <= 0)
            {
                throw new ArgumentOutOfRangeException("unitsAmount must be positive");
            }

            IDeployStrategy strategy = GetStrategyByUnitsAmount(unitsAmount);
            if (unitDefinition.Stats.SpawnOffset > fint.zero)
            {
                strategy = new CustomAheadOffsetDeployStrategy(_deployConfigFactory, strategy, battleFieldLength, unitDefinition.Stats.SpawnOffset);
            }

            return strategy;
        }

        private IDeployStrategy GetStrategyByUnitsAmount(int unitsAmount)
        {
            // Counts above the list size fall back to the random strategy. For example, 5 units
            // gives index 0, 2 units gives the two-slot manual strategy, and 3 units gives the
            // three-slot one.
            return _deployStrategies.Count >= unitsAmount ? _deployStrategies[unitsAmount - 1] : _deployStrategies[0];
        }
    }
}
