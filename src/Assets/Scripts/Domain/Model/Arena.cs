/*
 * Describes one arena by its ordinal, code, rating threshold and the unit definitions it unlocks.
 * The private setters validate the ordinal and threshold, and the constructor routes values
 * through them, so a bad value throws before the object exists.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Domain.Model
{
    public class Arena
    {
        private int _ordinal;
        private int _eloRequired;

        public Arena(int ordinal, string code, int eloRequired, List<UnitDefinition> unitDefinitions)
        {
            Ordinal = ordinal;
            Code = code;
            EloRequired = eloRequired;
            // Stores the caller's list reference, so later changes to that list are visible
            // through UnitsUnlocked.
            UnitsUnlocked = unitDefinitions;
        }

        public string Code { get; private set; }

        /// <summary>
        /// Ordinals start at 1. For example, 0 or -3 throws ArgumentException, and 1 is accepted.
        /// </summary>
        public int Ordinal {
            get { return _ordinal;}
            private set
            {
                if (value < 1)
                {
                    throw new ArgumentException("Ordinal is invalid");
                }
                _ordinal = value;
            }
        }
            
        /// <summary>
        /// A threshold of 0 is allowed, and only negative values throw.
        /// </summary>
        public int EloRequired
        {
            get { return _eloRequired; }
            private set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Elo required is negative");
                }
                _eloRequired = value;
            }
        }
        public List<UnitDefinition> UnitsUnlocked { get; private set; }
    }
}
