/*
 * Damage and health multipliers applied to a unit's stats.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class UnitStatMultiplierResponse
    {
        public float damageMultiplier;
        public float healthMultiplier;
    }
}
