/*
 * Holds the deck's unit slots keyed by slot position. Replacing a slot means overwriting the entry
 * at its position. Codes, units and the average cost are all read from those stored slots.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public class Deck : IDeck
    {
        /// <summary>
        /// Each position maps to at most one slot. This is the single source that every read below
        /// draws on.
        /// </summary>
        private readonly Dictionary<int, UnitSlot> _unitsByPosition = new Dictionary<int, UnitSlot>();

        public Deck(IEnumerable<UnitSlot> unitsSlots)
        {
            // Dictionary.Add throws ArgumentException if two slots share a position, so input with
            // duplicate positions fails construction.
            foreach (var unitsSlot in unitsSlots)
            {
                _unitsByPosition.Add(unitsSlot.Position, unitsSlot);
            }
        }

        public IList<UnitSlot> GetUnitsSlots()
        {
            // Returns a new list, so callers can reorder or modify it without touching the deck's
            // dictionary.
            return new List<UnitSlot>(_unitsByPosition.Values);    
        }

        public void ChangeUnit(UnitSlot unitSlot)
        {
            // The indexer adds a new position or overwrites an existing one, so this never throws
            // on a position the deck does not yet have.
            _unitsByPosition[unitSlot.Position] = unitSlot;
        }

        public IList<string> GetUnitsCodes()
        {
            return GetUnitsSlots().Select(unitsSlot => unitsSlot.Unit.GetCode()).ToList();
        }

        public IList<IUnit> GetUnits()
        {
            return _unitsByPosition.Values.Select(slot => slot.Unit).ToList();
        }

        /// <summary>
        /// Sums each slot's unit cost and divides by the slot count. For example, costs 3, 4 and 5
        /// give 12 / 3 = 4.0. An empty deck returns 0 rather than dividing by zero.
        /// </summary>
        public float CalculateAverageCost()
        {
            var unitSlots = GetUnitsSlots();
            var totalCostOfCards = 0f;
            var numberOfCards = unitSlots.Count;
            if (numberOfCards == 0)
            {
                return 0f;
            }
            for (var i = 0; i < numberOfCards; i++)
            {
                totalCostOfCards += unitSlots[i].Unit.UnitDefinition.Stats.Cost;
            }
            return totalCostOfCards /= numberOfCards;
        }
    }
}
