/*
 * Upgrade goal for an owned unit: level, typed rarity, costs, XP reward and multipliers.
 */
using System;
using Assets.Scripts.Domain.Model;

namespace Data.Model.Responses
{
    [Serializable]
    public class UpgradeDefinitionResponse
    {
        public int level;
        public RarityType rarity;
        public int coinsRequired;
        public int copiesRequired;
        public int xpReward;
        public float damageMultiplier;
        public float healthMultiplier;
        public bool upgradeable;
        /// <summary>
        /// The upgrade mapper reads the multiplier from this nested object.
        /// </summary>
        public UnitStatMultiplierResponse unitStatMultiplierResponse;
    }
}
