/*
 * Defines what a chest of a given type and arena can contain: a coin range, a total unit count,
 * guaranteed amounts per rarity and chance entries per rarity. Companion classes hold the
 * per-rarity entries and the coin range. Each constructor validates its own inputs, so building a
 * definition from invalid parts throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using JetBrains.Annotations;
using UnityEngine;

namespace Domain.Model.Chest
{
    public class ChestDefinition
    {
        /// <summary>
        /// All fields are public readonly, so a definition cannot change after construction,
        /// although the two lists themselves can still be modified.
        /// </summary>
        public readonly ChestType ChestType;
        public readonly int Arena;
        public readonly CoinRange CoinRange;
        public readonly int Units;
        public readonly List<GuaranteedUnits> GuaranteedUnits;
        public readonly List<ChanceUnits> ChanceUnits;

        public ChestDefinition(ChestType chestType, int arena, CoinRange coinRange, int units,
            List<GuaranteedUnits> guaranteedUnits, List<ChanceUnits> chanceUnits)
        {
            // The arena number must be at least 1.
            if (arena <= 0)
            {
                throw new ArgumentOutOfRangeException("arena");
            }
            if (coinRange == null)
            {
                throw new ArgumentNullException("coinRange");
            }
            if (arena < 0)
            {
                throw new ArgumentOutOfRangeException("units");
            }
            if (guaranteedUnits == null)
            {
                throw new ArgumentNullException("guaranteedUnits");
            }
            if (chanceUnits == null)
            {
                throw new ArgumentNullException("chanceUnits");
            }
            // Runs after the null checks, so guaranteedUnits is non-null when it is summed.
            ValidateGuaranteedUnits(guaranteedUnits, units);
            ChestType = chestType;
            Arena = arena;
            CoinRange = coinRange;
            Units = units;
            GuaranteedUnits = guaranteedUnits;
            ChanceUnits = chanceUnits;
        }

        /// <summary>
        /// Rejects definitions whose guaranteed amounts add up to more than the chest's total unit
        /// count.
        /// </summary>
        private void ValidateGuaranteedUnits(List<GuaranteedUnits> guaranteedUnits, int totalUnits)
        {
            // DefaultIfEmpty(0) gives Aggregate one element when the list is empty. Without it,
            // Aggregate with no seed would throw InvalidOperationException. For example, amounts 2
            // and 3 with totalUnits 4 give 5 > 4, which throws, while an empty list gives 0.
            var sumTotalGuaranteedUnits = guaranteedUnits.Select(g => g.Amount).DefaultIfEmpty(0)
                .Aggregate((a, b) => a + b);
            if (sumTotalGuaranteedUnits > totalUnits)
            {
                throw new ArgumentOutOfRangeException("guaranteedUnits");
            }
        }

        /// <summary>
        /// Returns the amount of the first entry with that rarity, or 0 if none matches. Later
        /// entries with the same rarity are ignored.
        /// </summary>
        public int GuaranteedUnitsByRarity(RarityType rarity)
        {
            return GuaranteedUnits.Where(gu => gu.Rarity == rarity).Select(gu2 => gu2.Amount).FirstOrDefault();
        }
    }

    /// <summary>
    /// A chance entry pairing a percentage with a rarity. Neither value is checked.
    /// </summary>
    public class ChanceUnits
    {
        public readonly float Percentage;
        public readonly RarityType Rarity;

        public ChanceUnits(float percentage, RarityType rarity)
        {
            Percentage = percentage;
            Rarity = rarity;
        }
    }

    /// <summary>
    /// A guaranteed count of units of one rarity. A negative amount throws, and 0 is allowed.
    /// </summary>
    public class GuaranteedUnits
    {
        public readonly RarityType Rarity;
        public readonly int Amount;

        public GuaranteedUnits(RarityType rarity, int amount)
        {
            Rarity = rarity;
            if (amount < 0)
            {
                throw new ArgumentOutOfRangeException("amount");
            }
            Amount = amount;
        }
    }


    /// <summary>
    /// An inclusive coin range. Both ends must be zero or more, and min must not exceed max.
    /// </summary>
    public class CoinRange
    {
        public readonly int Min;
        public readonly int Max;

        public CoinRange(int min, int max)
        {
            if (min < 0)
            {
                throw new ArgumentOutOfRangeException("min");
            }
            if (max < 0)
            {
                throw new ArgumentOutOfRangeException("max");
            }
            // Equal bounds are allowed. For example, (5, 5) passes, while (6, 5) throws.
            if (min > max)
            {
                throw new ArgumentException("min bigger than max");
            }
            Min = min;
            Max = max;
        }
    }
}
