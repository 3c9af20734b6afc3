/*
 * Records the coins granted for an item code, checked the same way as CoinPurchaseReward.
 */
using System;

namespace Domain.Model.Shop
{
    public class CoinReward
    {
        public CoinReward(string itemCode, int amount)
        {
            if (String.IsNullOrEmpty(itemCode))
                throw new ArgumentException(nameof(itemCode));
            // Zero is allowed; only negative amounts throw.
            if (amount < 0)
                throw new ArgumentException(nameof(amount));

            ItemCode = itemCode;
            Amount = amount;
        }

        public string ItemCode { get; private set; }
        public int Amount { get; private set; }
    }
}
