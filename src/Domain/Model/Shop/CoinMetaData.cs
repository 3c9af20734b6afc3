/*
 * Item metadata carrying a coin amount, which must be positive.
 */
using System;

namespace Domain.Model.Shop
{
    public class CoinMetaData : IItemMetaData
    {

        public CoinMetaData(int amount)
        {
            // Zero is rejected here, unlike in CoinReward and CoinPurchaseReward, which accept it.
            if (amount <= 0)
            {
                throw new ArgumentException(nameof(amount));
            }

            Amount = amount;
        }

        public int Amount { get; private set; }
    }
}
