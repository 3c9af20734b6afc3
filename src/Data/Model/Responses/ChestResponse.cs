/*
 * Chest contents of one slot, given as state and type strings.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class ChestResponse
    {
        public string chestState;
        public string chestType;
    }
}
