/*
 * A chest placed in a board slot at a non-negative ordinal. The chest itself may be null.
 */
using System;

namespace Domain.Model.Chest
{
    public class ChestSlot
    {
        public ChestSlot(Chest chest, int ordinal)
        {
            Chest = chest;
            Ordinal = Math.Max(ordinal, 0);
        }

        public int Ordinal { get; private set; }
        public Chest Chest { get; private set; }
    }
}
