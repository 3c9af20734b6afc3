/*
 * Deck update body holding one unit slot request per position.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Requests
{
    [Serializable]
    public class UpdateDeckRequest
    {
        public List<UpdateUnitSlotRequest> updateUnitSlotRequests;
    }
}
