/*
 * Serves units for play from a fixed deck list plus a first-in, first-out reserve. Add appends a
 * unit to the reserve, Get takes the oldest reserve entry, and GetUnit looks up a deck unit by its
 * code.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils.Log;
using UnityEngine;

namespace Domain.Model
{
    public class CircularUnitProviderStrategy : IUnitProviderStrategy
    {
        private readonly IList<IUnit> _deck;
        private readonly IList<IUnit> _reserve = new List<IUnit>();

        public CircularUnitProviderStrategy(IList<IUnit> deckUnits)
        {
            _deck = deckUnits;
        }

        /// <summary>
        /// Appends to the end of the reserve, so units come back out of Get in the order they were
        /// added.
        /// </summary>
        public void Add(IUnit unitToPutInReserve)
        {
            DLog.Info("Unit in reserve: " + unitToPutInReserve.GetCode());
            _reserve.Add(unitToPutInReserve);
        }

        /// <summary>
        /// Takes index 0, the oldest entry. An empty reserve makes the indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IUnit Get()
        {
            var unit = _reserve[0];
            // Remove deletes the first element equal to this unit, which is the element just read
            // at index 0.
            _reserve.Remove(unit);

            DLog.Info("Unit to remove from reserve: "+unit.GetCode());
            return unit;
        }

        /// <summary>
        /// Single throws unless exactly one deck unit has this code, so a missing or duplicated
        /// code raises InvalidOperationException.
        /// </summary>
        public IUnit GetUnit(string code)
        {
            DLog.Info("GetUnit with code: " + code);
            return _deck.Single(unit => unit.GetCode().Equals(code));
        }

        public IList<IUnit> GetDeckUnits()
        {
            return _deck;
        }
    }
}
