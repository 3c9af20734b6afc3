/*
 * Unit collection payload: deck slot assignments and every unit the player owns.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class PlayerUnitCollectionResponse
    {
        public List<UnitSlotResponse> unitSlotResponses;
        public List<PlayerUnitResponse> playerUnitResponses;
    }
}
