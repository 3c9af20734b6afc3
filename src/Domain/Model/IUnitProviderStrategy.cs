using System.Collections.Generic;

namespace Domain.Model
{
    /// <summary>
    /// Hands out the units that refill a battle's card slots.
    /// </summary>
    public interface IUnitProviderStrategy
    {
        void Add(IUnit unitToPutInReserve);

        IUnit Get();

        IUnit GetUnit(string code);

        IList<IUnit> GetDeckUnits();
    }
}
