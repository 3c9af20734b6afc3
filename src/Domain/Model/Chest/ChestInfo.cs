/*
 * Identifies a chest by its board type, its slot number on that board and its chest type. The
 * values are stored as given.
 */
using Newtonsoft.Json;

namespace Domain.Model.Chest
{
    public class ChestInfo
    {
        /// <summary>
        /// The slot number is not range-checked.
        /// </summary>
        public ChestInfo(ChestBoardType chestBoardType, int slot, ChestType chestType)
        {
            ChestBoardType = chestBoardType;
            Slot = slot;
            ChestType = chestType;
        }

        public ChestBoardType ChestBoardType { get; private set; }
        public int Slot { get; private set; }
        public ChestType ChestType { get; private set; }
    }
}
