/*
 * Maps a coin purchase reward response to a CoinPurchaseReward carrying its item code and amount,
 * and rejects a null response with ArgumentNullException.
 */
using System;
using Data.Model.Responses;
using Domain.Model.Shop;
using Domain.Mapper;

namespace Data.Mapper
{
    public class CoinPurchaseRewardResponseToCoinPurchaseRewardMapper : IMapper<CoinPurchaseRewardResponse, CoinPurchaseReward>
    {
        public CoinPurchaseReward Map(CoinPurchaseRewardResponse coinPurchaseRewardResponse)
        {
            if (coinPurchaseRewardResponse == null)
            {
                throw new ArgumentNullException("coinPurchaseRewardResponse");
            }

            return new CoinPurchaseReward(coinPurchaseRewardResponse.itemCode, coinPurchaseRewardResponse.amount);
        }
    }
}
