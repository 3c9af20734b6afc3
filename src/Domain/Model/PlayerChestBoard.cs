/*
 * A player's chest board: its slots, type, capacity, cooldown and remaining cooldown. Negative
 * numbers are clamped to zero, and the moment the cooldown ends is computed from the local clock
 * at construction.
 */
using System;
using System.Collections.Generic;
using Domain.Model.Chest;

namespace Domain.Model
{
    public class PlayerChestBoard
    {
        public PlayerChestBoard(IList<ChestSlot> slots, ChestBoardType chestBoardType, int boardCapacity, int coolDown, int coolDownRemainingInSeconds)
        {
            if (slots == null)
            {
                throw new ArgumentNullException("slots");
            }
            Slots = slots;
            ChestBoardType = chestBoardType;
            // The capacity is clamped but not compared with Slots.Count, so the slot list can be
            // longer or shorter than the capacity.
            BoardCapacity = Math.Max(boardCapacity, 0);
            CoolDown = Math.Max(coolDown, 0);
            CoolDownRemainingInSeconds = Math.Max(coolDownRemainingInSeconds, 0);
            // Uses the local clock. For example, 90 remaining seconds sets openChestTime to now
            // plus 90 seconds. The argument is used here as passed, not the clamped property
            // value.
            openChestTime = DateTime.Now.AddSeconds(coolDownRemainingInSeconds);
        }

        public IList<ChestSlot> Slots { get; private set; }
        public ChestBoardType ChestBoardType { get; private set; }
        public int BoardCapacity { get; private set; }      
        public int CoolDown { get; private set; }  
        public int CoolDownRemainingInSeconds { get; private set; }
        public DateTime openChestTime { get; set; }

        /// <summary>
        /// The board counts as empty only when it has no slots.
        /// </summary>
        public bool IsEmpty()
        {
            return Slots.Count == 0;
        }
    }
}
