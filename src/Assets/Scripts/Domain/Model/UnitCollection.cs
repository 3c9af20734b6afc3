/*
 * Indexes a player's units by their code for lookup, replacement and building UnitSlots; each code
 * is a unique key.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public class UnitCollection : IUnitCollection
    {
        private readonly IDictionary<string, IUnit> _unitCollectionByCode;

        public UnitCollection(IList<IUnit> unitCollection)
        {
            _unitCollectionByCode = new Dictionary<string, IUnit>();
            foreach (var unit in unitCollection)
            {
                // Dictionary.Add throws ArgumentException when two units share a code, so the
                // input list must hold each code once.
                _unitCollectionByCode.Add(unit.GetCode(), unit);
            }
        }

        public IList<IUnit> PlayerUnitCollection()
        {
            // Builds a new list on each call, so changing it leaves the collection unchanged; its
            // order is not guaranteed to match the constructor's list.
            return _unitCollectionByCode.Values.ToList();
        }

        public IUnit GetUnit(string unitCode)
        {
            // Throws KeyNotFoundException for an unknown code, and CreateUnitSlot inherits this;
            // call HasUnit first when a code may be absent.
            return _unitCollectionByCode[unitCode];
        }

        public bool HasUnit(string unitCode)
        {
            return _unitCollectionByCode.Keys.Contains(unitCode);
        }

        public void SetUnit(IUnit newUnit)
        {
            _unitCollectionByCode[newUnit.GetCode()] = newUnit;
        }

        public UnitSlot CreateUnitSlot(int position, string unitCode)
        {
            var unit = GetUnit(unitCode);
            var unitSlot = new UnitSlot(position, unit);
            return unitSlot;
        }
    }
}
