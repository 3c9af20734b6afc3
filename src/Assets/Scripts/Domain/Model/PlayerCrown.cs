/*
 * Holds a crown count that can never go below zero.
 */
using System;

namespace Assets.Scripts.Domain.Model
{
    public class PlayerCrown
    {
        private int _quantityCrowns;

        public PlayerCrown(int quantityCrowns)
        {
            QuantityCrowns = quantityCrowns;
        }

        public int QuantityCrowns
        {
            get { return _quantityCrowns; }
            // Every write, including the constructor's, clamps the value. For example, -4 is
            // stored as 0.
            set { _quantityCrowns = Math.Max(0, value); }
        }
    }
}
