/*
 * Builds a UnitUpgradeResult from an upgrade response. The old and new unit responses each become
 * a Unit, and the resulting progress goes through the injected progress mapper. The progress
 * before the upgrade is read from the player repository. Unit definitions are looked up by code in
 * the definition repository, and each nested upgrade goal and stat multiplier is converted here. A
 * null at any required level throws ArgumentNullException.
 */
using System;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;

namespace Data.Mapper
{
    public class UpgradeResponseToUnitUpgradeResultMapper : IMapper<UpgradeResponse, UnitUpgradeResult>
    {
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;
        private readonly IPlayerRepository _playerRepository;
        private readonly IMapper<PlayerProgressResponse, PlayerProgress> _playerProgressMapper;


        public UpgradeResponseToUnitUpgradeResultMapper(IUnitDefinitionRepository unitDefinitionRepository, IPlayerRepository playerRepository, IMapper<PlayerProgressResponse, PlayerProgress> playerProgressMapper)
        {
            _unitDefinitionRepository = unitDefinitionRepository;
            _playerRepository = playerRepository;
            _playerProgressMapper = playerProgressMapper;
        }

        public UnitUpgradeResult Map(UpgradeResponse upgradeResponse)
        {
            if (upgradeResponse == null)
            {
                throw new ArgumentNullException("upgradeResponse");
            }

            Unit oldUnit = ToUnit(upgradeResponse.oldUnitResponse);
            Unit newUnit = ToUnit(upgradeResponse.newUnitResponse);
            var newPlayerProgress = _playerProgressMapper.Map(upgradeResponse.resultingPlayerProgressResponse);

            // A player must already be stored before Map runs, or reading PlayerProgress throws
            // NullReferenceException. The stored progress is the before side and the mapped
            // response progress is the after side.
            return new UnitUpgradeResult(oldUnit, newUnit, upgradeResponse.earnedXp, upgradeResponse.upgradeCost, _playerRepository.Get().PlayerProgress,
                newPlayerProgress);
        }

        private UnitUpgradeDefinition ToUnitUpgradeDefinition(UpgradeDefinitionResponse upgradeDefinitionResponse)
        {
            if (upgradeDefinitionResponse == null)
            {
                throw new ArgumentNullException("upgradeDefinitionResponse");
            }

            // Rarity arrives already typed as RarityType, and the multiplier is taken from the
            // nested multiplier response.
            return new UnitUpgradeDefinition(upgradeDefinitionResponse.level, upgradeDefinitionResponse.rarity,
                upgradeDefinitionResponse.coinsRequired, upgradeDefinitionResponse.copiesRequired,
                upgradeDefinitionResponse.xpReward, upgradeDefinitionResponse.upgradeable,
                ToUnitStatMultiplier(upgradeDefinitionResponse.unitStatMultiplierResponse));
        }

        private UnitStatMultiplier ToUnitStatMultiplier(UnitStatMultiplierResponse unitStatMultiplierResponse)
        {
            if (unitStatMultiplierResponse == null) throw new ArgumentNullException("unitStatMultiplierResponse");
            return new UnitStatMultiplier(unitStatMultiplierResponse.damageMultiplier,
                unitStatMultiplierResponse.healthMultiplier);
        }

        private Unit ToUnit(PlayerUnitResponse playerUnitResponse)
        {
            if (playerUnitResponse == null)
            {
                throw new ArgumentNullException("playerUnitResponse");
            }

            // Both nextUpgradeGoals and the unit's own multiplier must be present; if either is
            // null the mapper throws, even when the other fields are valid.
            UnitUpgradeDefinition goals = ToUnitUpgradeDefinition(playerUnitResponse.nextUpgradeGoals);
            UnitDefinition unitDefinition = _unitDefinitionRepository.GetUnitDefinition(playerUnitResponse.code);
            UnitStatMultiplier unitStatMultiplier =
                ToUnitStatMultiplier(playerUnitResponse.unitStatMultiplierResponse);

            return new Unit(unitDefinition, playerUnitResponse.level, playerUnitResponse.copies, goals,
                unitStatMultiplier);
        }
    }
}
