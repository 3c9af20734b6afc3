/*
 * Pairs a unit with its slot position; UnitCollection.CreateUnitSlot builds these from a unit
 * code.
 */
namespace Domain.Model
{
    public class UnitSlot
    {
        public UnitSlot(int position, IUnit unit)
        {
            Position = position;
            Unit = unit;
        }

        public int Position { get; private set; }
        public IUnit Unit { get; private set; }
    }
}
