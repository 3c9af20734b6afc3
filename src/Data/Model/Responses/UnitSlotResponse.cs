/*
 * Deck slot pairing a position with a unit code.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class UnitSlotResponse
    {
        public int position;
        public string unitCode;
    }
}
