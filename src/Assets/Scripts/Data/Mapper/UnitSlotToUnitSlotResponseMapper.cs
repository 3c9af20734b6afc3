/*
 * Reduces a deck slot to its position and its unit's code; reading it back means resolving that
 * code against a unit collection. unitSlot and its Unit must be non-null.
 */
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;

namespace Assets.Scripts.Data.Mapper {

    public class UnitSlotToUnitSlotResponseMapper: IMapper<UnitSlot,UnitSlotResponse> {
        public UnitSlotToUnitSlotResponseMapper() {
        }

        public UnitSlotResponse Map(UnitSlot unitSlot){
            UnitSlotResponse response = new UnitSlotResponse() {
                position = unitSlot.Position,
                unitCode = unitSlot.Unit.GetCode()
            };
            return response;
        }
    }
}
