/*
 * A deck of unit slots, read as slots, codes or units, changed one slot at a time, and summarized
 * by average cost.
 */
using System.Collections.Generic;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public interface IDeck
    {
        IList<UnitSlot> GetUnitsSlots();

        void ChangeUnit(UnitSlot unitSlot);

        IList<string> GetUnitsCodes();

        IList<IUnit> GetUnits();
        
        float CalculateAverageCost();
    }
}
