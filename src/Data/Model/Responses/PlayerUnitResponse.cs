/*
 * One owned unit: code, level, copies, stat multiplier and next upgrade goals.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class PlayerUnitResponse
    {
        public string code;
        public int level;
        public int copies;
        public UnitStatMultiplierResponse unitStatMultiplierResponse;
        /// <summary>
        /// The upgrade mapper throws if this is null.
        /// </summary>
        public UpgradeDefinitionResponse nextUpgradeGoals;
    }
}
