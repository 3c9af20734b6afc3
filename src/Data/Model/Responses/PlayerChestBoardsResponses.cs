/*
 * Chest board state: its slots, board type, capacity, cooldown and remaining cooldown seconds.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class PlayerChestBoardsResponses
    {
        public ChestSlotsResponse[] slots;
        public string chestBoardType;
        public int boardCapacity;
        public int coolDown;
        public int coolDownRemainingInSeconds;
    }
}
