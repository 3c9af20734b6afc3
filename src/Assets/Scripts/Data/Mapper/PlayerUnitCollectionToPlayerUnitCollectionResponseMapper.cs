/*
 * Converts a player's domain unit collection into a serializable response pair. Every owned unit
 * goes through the injected unit mapper and every deck slot goes through the injected slot mapper,
 * and both keep their source order. The two lists are built independently, so a slot refers to its
 * unit only through whatever the slot mapper writes, not by reference.
 */
using System.Collections.Generic;
using System.Linq;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;

namespace Assets.Scripts.Data.Mapper {
    public class PlayerUnitCollectionToPlayerUnitCollectionResponseMapper: IMapper<IPlayerUnitCollection,PlayerUnitCollectionResponse> {
        private readonly IMapper<UnitSlot, UnitSlotResponse> _unitSlotToUnitSlotModelMapper;
        private readonly IMapper<IUnit, PlayerUnitResponse> _unitToPlayerUnitModelMapper;

        public PlayerUnitCollectionToPlayerUnitCollectionResponseMapper(
            IMapper<IUnit, PlayerUnitResponse> unitToPlayerUnitModelMapper,
            IMapper<UnitSlot, UnitSlotResponse> unitSlotToUnitSlotModelMapper){

            _unitSlotToUnitSlotModelMapper = unitSlotToUnitSlotModelMapper;
            _unitToPlayerUnitModelMapper = unitToPlayerUnitModelMapper;
        }

        /// <summary>
        /// collection must be non-null, and so must the results of GetUnitCollection and GetDeck,
        /// since all are dereferenced directly.
        /// </summary>
        public PlayerUnitCollectionResponse Map(IPlayerUnitCollection collection){
            IList<IUnit> unitCollection = collection.GetUnitCollection().PlayerUnitCollection();
            List<PlayerUnitResponse> playerUnitList = GetPlayerUnitModel(unitCollection);

            IList<UnitSlot> unitSlotList = collection.GetDeck().GetUnitsSlots();
            List<UnitSlotResponse> unitSlotModelList = GetUnitsSlotsModel(unitSlotList);

            return new PlayerUnitCollectionResponse() {
                unitSlotResponses = unitSlotModelList,
                playerUnitResponses = playerUnitList
            };
        }

        private List<UnitSlotResponse> GetUnitsSlotsModel(IEnumerable<UnitSlot> unitSlotList) {
            return unitSlotList.Select(unitSlot => _unitSlotToUnitSlotModelMapper.Map(unitSlot)).ToList();
        }

        private List<PlayerUnitResponse> GetPlayerUnitModel(IEnumerable<IUnit> unitCollection) {
            // The method group does the same as the lambda in GetUnitsSlots; ToList forces every
            // unit to be mapped now, so mapper exceptions surface inside Map.
            return unitCollection.Select(_unitToPlayerUnitModelMapper.Map).ToList();
        }
    }
}
