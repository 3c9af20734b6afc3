using System.Collections.Generic;

namespace Domain.Model
{
    /// <summary>
    /// The units a player owns, by code.
    /// </summary>
    public interface IUnitCollection
    {
        IList<IUnit> PlayerUnitCollection();

        IUnit GetUnit(string unitCode);

        bool HasUnit(string unitCode);

        void SetUnit(IUnit newUnit);

        UnitSlot CreateUnitSlot(int position, string unitCode);
    }
}
