/*
 * Purchase reply naming the product code, with chest rewards and coin rewards.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class PurchaseResponse
    {
        public string productCode;
        public List<ChestRewardResponse> chestRewards;
        public List<CoinRewardResponse> coinRewards;
    }
}
