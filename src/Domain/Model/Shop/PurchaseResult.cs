/*
 * Outcome of a purchase: the product code plus the chest and coin rewards it produced.
 */
using Domain.Model.Chest;
using System;
using System.Collections.Generic;

namespace Domain.Model.Shop
{
    public class PurchaseResult
    {
        public PurchaseResult(string productCode, List<ChestReward> chestRewards, List<CoinReward> coinRewards)
        {
            if (String.IsNullOrEmpty(productCode))
                throw new ArgumentException("productId");

            ProductCode = productCode;
            // Null reward lists are replaced with empty lists, so callers can iterate both without
            // null checks.
            ChestRewards = chestRewards ?? new List<ChestReward>();
            CoinRewards = coinRewards ?? new List<CoinReward>();
        }

        public string ProductCode { get; private set; }
        public List<ChestReward> ChestRewards { get; private set; }
        public List<CoinReward> CoinRewards { get; private set; }
    }
}
