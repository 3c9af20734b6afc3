/*
 * Groups upgrade definitions by rarity so that a single definition can be fetched by its rarity
 * and level.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;

namespace Assets.Scripts.Data
{
    public class UnitUpgradeDefinitionRepository : IUnitUpgradeDefinitionRepository
    {
        private Dictionary<RarityType, List<UnitUpgradeDefinition>> _unitUpgradeDefinitions;

        public UnitUpgradeDefinitionRepository()
        {
            _unitUpgradeDefinitions = new Dictionary<RarityType, List<UnitUpgradeDefinition>>();
        }

        public void Store(IList<UnitUpgradeDefinition> unitsUpgradeDefinitions)
        {
            // Each call replaces the whole dictionary rather than adding to it, and a rarity with
            // no definitions in the input gets no key at all.
            _unitUpgradeDefinitions = unitsUpgradeDefinitions.GroupBy(
                    upgradeDefinition => upgradeDefinition.Rarity)
                    .ToDictionary(grouping => grouping.Key, grouping => grouping.ToList());
        }

        public UnitUpgradeDefinition GetUnitUpgradeDefinition(RarityType rarity, int level)
        {
            // Throws KeyNotFoundException for an unstored rarity and InvalidOperationException
            // when no definition has that level; GroupBy keeps input order, so with duplicate
            // levels the first one given wins.
            return _unitUpgradeDefinitions[rarity].Where(definition => definition.Level == level).First(definition => true);
        }
    }
}
