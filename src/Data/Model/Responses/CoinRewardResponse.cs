/*
 * Coin reward naming an item code and an amount.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class CoinRewardResponse
    {
        public string itemCode;
        public int amount;
    }
}
