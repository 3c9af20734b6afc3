/*
 * Maps a coin reward response to a CoinReward carrying the item code and amount, throwing
 * ArgumentNullException when the response is null.
 */
using System;
using Data.Model.Responses;
using Domain.Model.Shop;
using Domain.Mapper;

namespace Data.Mapper
{
    public class CoinRewardResponseToCoinRewardMapper : IMapper<CoinRewardResponse, CoinReward>
    {
        public CoinReward Map(CoinRewardResponse coinRewardResponse)
        {
            if (coinRewardResponse == null)
            {
                throw new ArgumentNullException("coinRewardResponse");
            }

            return new CoinReward(coinRewardResponse.itemCode, coinRewardResponse.amount);
        }
    }
}
