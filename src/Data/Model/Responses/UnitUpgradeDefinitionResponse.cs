/*
 * Login entry describing one upgrade level: its costs, XP reward, whether it can be upgraded and
 * its stat multipliers. Rarity here is a plain string.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class UnitUpgradeDefinitionResponse
    {
        public int level;
        public string rarity;
        public int coinsRequired;
        public int copiesRequired;
        public int xpReward;
        public bool upgradeable;
        public UnitStatMultiplierResponse unitStatMultiplierResponse;
       
    }
}
