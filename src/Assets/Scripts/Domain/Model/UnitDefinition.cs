/*
 * Static description of a unit type: its display name, its code, the arena that unlocks it, its
 * rarity and its base IUnitStats, which Unit wraps with a UnitStatMultiplier.
 */
namespace Assets.Scripts.Domain.Model
{
    public class UnitDefinition
    {
        public UnitDefinition(string name, string code, int unlockAtArena, IUnitStats stats, RarityType rarity)
        {
            Name = name;
            Code = code;
            Stats = stats;
            UnlockAtArena = unlockAtArena;
            Rarity = rarity;
        }

        public string Name
        {
            get; private set;
        }

        public IUnitStats Stats
        {
            get; private set;
        }

        /// <summary>
        /// Code is the key UnitCollection indexes units by.
        /// </summary>
        public string Code
        {
            get; private set;
        }

        public int UnlockAtArena { get; private set; }
        public RarityType Rarity { get; private set; }
    }
}
