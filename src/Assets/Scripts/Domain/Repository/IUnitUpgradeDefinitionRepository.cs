/*
 * Stores unit upgrade definitions and looks one up by its pair of rarity and level.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;

namespace Assets.Scripts.Domain.Repository
{
    public interface IUnitUpgradeDefinitionRepository
    {
        void Store(IList<UnitUpgradeDefinition> unitsUpgradeDefinitions);

        UnitUpgradeDefinition GetUnitUpgradeDefinition(RarityType rarity,  int level);
    }
}
