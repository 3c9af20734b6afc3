/*
 * One deck slot assignment, pairing a slot position with a unit code.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class UpdateUnitSlotRequest
    {
        public int position;
        public string unitCode;

        public UpdateUnitSlotRequest()
        {
        }
    }
}
