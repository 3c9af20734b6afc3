/*
 * One chest board slot, pairing its ordinal with the chest it holds.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class ChestSlotsResponse
    {
        public int ordinal;
        public ChestResponse chestResponse;
    }
}
