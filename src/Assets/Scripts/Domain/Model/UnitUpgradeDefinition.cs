/*
 * Describes one upgrade step for a level and rarity: the coins and copies it requires, the XP it
 * rewards, its stat multiplier, and whether upgrading is possible at all.
 */
namespace Assets.Scripts.Domain.Model
{
    public class UnitUpgradeDefinition
    {
        /// <summary>
        /// Rarity is a public writable field, unlike the other values, which are fixed by the
        /// constructor.
        /// </summary>
        public RarityType Rarity;

        public UnitUpgradeDefinition(
            int level,
            RarityType rarity,
            int coinsRequired,
            int copiesRequired,
            int xpReward,
            bool upgradeable,
            UnitStatMultiplier unitStatMultiplier
        )
        {
            Level = level;
            Rarity = rarity;
            CoinsRequired = coinsRequired;
            CopiesRequired = copiesRequired;
            XpReward = xpReward;
            Upgradeable = upgradeable;
            UnitStatMultiplier = unitStatMultiplier;
        }

        public int Level
        {
            get; private set;
        }

        public int CoinsRequired
        {
            get; private set;
        }

        public int CopiesRequired
        {
            get; private set;
        }

        public int XpReward
        {
            get; private set;
        }

        /// <summary>
        /// When this is false, Unit.HasMaxLevel reports max level and CanUpgrade refuses regardless
        /// of coins and copies.
        /// </summary>
        public bool Upgradeable
        {
            get; private set;
        }

        public UnitStatMultiplier UnitStatMultiplier
        {
            get; private set;
        }
    }
}
