/*
 * Serializes a domain unit into a player unit response: its code, copies, level, next upgrade
 * goals and stat multiplier, the same fields the reverse mapper reads to rebuild a Unit. The
 * nested goals and multipliers are copied field by field into new response objects.
 */
using System;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;

namespace Data.Mapper {
    public class UnitToPlayerUnitResponseMapper : IMapper<IUnit,PlayerUnitResponse> {

        public UnitToPlayerUnitResponseMapper() {
        }

        public PlayerUnitResponse Map(IUnit unit) {
            if (unit == null) {
                throw new ArgumentNullException("unit");
            }

            // NextUpgradeGoals and UnitStatMultiplier must be non-null, because only the unit
            // itself is checked and their members are read directly.
            PlayerUnitResponse playerUnitResponse = new PlayerUnitResponse() {
                code = unit.GetCode(),
                copies = unit.Copies,
                level = unit.Level,
                nextUpgradeGoals = GetUpgradeDefinitionModel(unit.NextUpgradeGoals)
            };

            UnitStatMultiplierResponse unitStatMultiplier = new UnitStatMultiplierResponse() {
                damageMultiplier = unit.UnitStatMultiplier.DamageMultiplier,
                healthMultiplier = unit.UnitStatMultiplier.HealthMultiplier
            };

            playerUnitResponse.unitStatMultiplierResponse = unitStatMultiplier;

            return playerUnitResponse;
        }

        private UpgradeDefinitionResponse GetUpgradeDefinitionModel(UnitUpgradeDefinition unitUpgradeDefinition) {
            // The rarity is copied as-is. The goals carry their own multiplier response, separate
            // from the unit's own multiplier that Map sets.
            UpgradeDefinitionResponse response = new UpgradeDefinitionResponse() {
                level = unitUpgradeDefinition.Level,
                rarity = unitUpgradeDefinition.Rarity,
                coinsRequired = unitUpgradeDefinition.CoinsRequired,
                copiesRequired = unitUpgradeDefinition.CopiesRequired,
                xpReward = unitUpgradeDefinition.XpReward,
                upgradeable = unitUpgradeDefinition.Upgradeable,
                unitStatMultiplierResponse = new UnitStatMultiplierResponse() {
                    damageMultiplier = unitUpgradeDefinition.UnitStatMultiplier.DamageMultiplier,
                    healthMultiplier = unitUpgradeDefinition.UnitStatMultiplier.HealthMultiplier
                }
            };
            return response;
        }
    }
}
