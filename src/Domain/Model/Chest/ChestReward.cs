/*
 * Chest reward listing the unit rewards, the coin amount and the total card count. Negative
 * numbers are clamped to zero.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using UnityEngine;

namespace Domain.Model.Chest
{
    public class ChestReward
    {
        public ChestReward(List<UnitReward> unitRewards, int coins, int totalCards)
        {
            UnitRewards = unitRewards;
            // Math.Max keeps the coins and total cards non-negative. For example, -3 coins becomes
            // 0. UnitRewards may still be null.
            Coins = Math.Max(coins, 0);
            TotalCards = Math.Max(totalCards, 0);
        }

        public List<UnitReward> UnitRewards { get; private set; }
        public int Coins { get; private set; }
        public int TotalCards { get; private set; }
    }
}
