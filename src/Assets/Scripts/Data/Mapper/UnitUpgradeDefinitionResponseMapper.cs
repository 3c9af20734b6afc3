/*
 * Builds a domain upgrade definition from its response, parsing the rarity text case-insensitively
 * and wrapping the damage and health multipliers in a UnitStatMultiplier. It implements no IMapper
 * interface and checks no nulls, so a null input or multiplier response throws
 * NullReferenceException.
 */
using System;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;

namespace Assets.Scripts.Data.Mapper {
    public class UnitUpgradeDefinitionResponseMapper {

        public UnitUpgradeDefinitionResponseMapper(){
        }

        public UnitUpgradeDefinition Map(UnitUpgradeDefinitionResponse input){
           UnitStatMultiplier unitStat = new UnitStatMultiplier(input.unitStatMultiplierResponse.damageMultiplier, input.unitStatMultiplierResponse.healthMultiplier);
            return new UnitUpgradeDefinition(input.level, ToRarityType(input.rarity), input.coinsRequired, input.copiesRequired, input.xpReward, input.upgradeable, unitStat);
        }

        private static RarityType ToRarityType(string rarity) {
            return (RarityType) Enum.Parse(typeof (RarityType), rarity, true);
        }
    }
}
