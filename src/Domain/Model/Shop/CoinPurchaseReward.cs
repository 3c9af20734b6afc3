/*
 * Records a coin amount granted for an item code by a purchase.
 */
using System;

namespace Domain.Model.Shop
{
    public class CoinPurchaseReward
    {
        public CoinPurchaseReward(string itemCode, int amount)
        {
            // The code must be non-empty and the amount non-negative, so zero coins is accepted;
            // each failed check throws ArgumentException.
            if (String.IsNullOrEmpty(itemCode))
                throw new ArgumentException(nameof(itemCode));
            if (amount < 0)
                throw new ArgumentException(nameof(amount));

            ItemCode = itemCode;
            Amount = amount;
        }

        public string ItemCode { get; private set; }
        public int Amount { get; private set; }
    }
}
