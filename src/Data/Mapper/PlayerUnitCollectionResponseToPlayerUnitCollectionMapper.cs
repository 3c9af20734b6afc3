/*
 * Rebuilds a player's unit collection and deck from their response form. Each unit response
 * becomes a Unit built from its repository definition plus its level, copies, next upgrade goals
 * and stat multiplier. Those units form a UnitCollection, and each slot response then looks up its
 * unit in that collection by code. The deck and the collection are returned together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;

namespace Data.Mapper {

    public class PlayerUnitCollectionResponseToPlayerUnitCollectionMapper
        : IMapper<PlayerUnitCollectionResponse, IPlayerUnitCollection> {
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;

        public PlayerUnitCollectionResponseToPlayerUnitCollectionMapper(
            IUnitDefinitionRepository unitDefinitionRepository) {
            _unitDefinitionRepository = unitDefinitionRepository;
        }

        public IPlayerUnitCollection Map(PlayerUnitCollectionResponse playerCollection) {
            if (playerCollection == null) {
                throw new ArgumentNullException("playerCollection");
            }

            // The units must be built first, because slot resolution below reads from this
            // collection; reversing the steps would leave no units to look up.
            IList<IUnit> unitCollection = GetUnits(playerCollection.playerUnitResponses);

            UnitCollection collection = new UnitCollection(unitCollection);

            IEnumerable<UnitSlot> unitSlots = GetUnitsSlots(playerCollection.unitSlotResponses, collection);

            Deck deck = new Deck(unitSlots);

            return new PlayerUnitCollection(deck, collection);
        }

        /// <summary>
        /// The null checks cover the list, each unit's upgrade goals and both multiplier responses.
        /// A null element inside the list would throw NullReferenceException when its code is read.
        /// </summary>
        private IList<IUnit> GetUnits(IList<PlayerUnitResponse> playerUnitResponses) {
            if (playerUnitResponses == null) {
                throw new ArgumentNullException("playerUnitResponses");
            }

            List<IUnit> unitCollection = new List<IUnit>();
            for (int i = 0; i < playerUnitResponses.Count; i++) {
                PlayerUnitResponse player = playerUnitResponses[i];
                unitCollection.Add(new Unit(_unitDefinitionRepository.GetUnitDefinition(player.code),
                                                                    player.level, player.copies, ToUpgradeDefinition(player.nextUpgradeGoals),
                                                                    ToUnitStatMultiplier(player.unitStatMultiplierResponse)));
            }

            return unitCollection;
        }

        private IEnumerable<UnitSlot> GetUnitsSlots(IEnumerable<UnitSlotResponse> unitSlotModels,
                                                    IUnitCollection unitCollection) {

            if (unitSlotModels == null) {
                throw new ArgumentNullException("unitSlotModels");
            }

            // ToList resolves every slot now, inside Map, so lookup errors surface here rather
            // than when the deck is enumerated later. Each slot receives whatever GetUnit returns
            // for its code.
            return unitSlotModels.Select(response => CreateUnitSlotFromCollection(response.position, response.unitCode, unitCollection)).ToList();
        }

        private UnitSlot CreateUnitSlotFromCollection(int position, string unitCode, IUnitCollection unitCollection) {
            IUnit unit = unitCollection.GetUnit(unitCode);
            UnitSlot unitSlot = new UnitSlot(position, unit);
            return unitSlot;
        }

        private UnitUpgradeDefinition ToUpgradeDefinition(UpgradeDefinitionResponse upgradeDefinition) {
            if (upgradeDefinition == null) {
                throw new ArgumentNullException("upgradeDefinition");
            }

            UnitStatMultiplier unitStatMultiplier = ToUnitStatMultiplier(upgradeDefinition.unitStatMultiplierResponse);
            // The rarity arrives already typed here, so no parsing is done, unlike in the upgrade
            // definition response mapper.
            return new UnitUpgradeDefinition(upgradeDefinition.level, upgradeDefinition.rarity,
                                             upgradeDefinition.coinsRequired, upgradeDefinition.copiesRequired,
                                             upgradeDefinition.xpReward, upgradeDefinition.upgradeable, unitStatMultiplier);
        }

        private UnitStatMultiplier ToUnitStatMultiplier(UnitStatMultiplierResponse unitStatMultiplier) {
            if (unitStatMultiplier == null) {
                throw new ArgumentNullException("unitStatMultiplier");
            }

            return new UnitStatMultiplier(unitStatMultiplier.damageMultiplier, unitStatMultiplier.healthMultiplier);
        }
    }
}
