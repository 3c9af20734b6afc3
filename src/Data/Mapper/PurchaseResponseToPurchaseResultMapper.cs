/*
 * Converts a purchase response into a PurchaseResult that holds the product code plus its chest
 * and coin rewards. Each reward list is mapped element by element, in source order, through its
 * injected mapper.
 */
using System;
using System.Linq;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model.Chest;
using Domain.Model.Shop;

namespace Data.Mapper {

    public class PurchaseResponseToPurchaseResultMapper : IMapper<PurchaseResponse,PurchaseResult> {
        readonly IMapper<ChestRewardResponse, ChestReward> _chestRewardResponseToChestRewardMapper;
        readonly IMapper<CoinRewardResponse, CoinReward> _coinRewardResponseToCoinRewardMapper;

        public PurchaseResponseToPurchaseResultMapper(
            IMapper<ChestRewardResponse, ChestReward> chestRewardResponseToChestRewardMapper,
            IMapper<CoinRewardResponse, CoinReward> coinRewardResponseToCoinRewardMapper){

            _chestRewardResponseToChestRewardMapper = chestRewardResponseToChestRewardMapper;
            _coinRewardResponseToCoinRewardMapper = coinRewardResponseToCoinRewardMapper;
        }

        public PurchaseResult Map(PurchaseResponse purchaseResponse){

            if (purchaseResponse == null) {
                throw new ArgumentNullException("purchaseResponse");
            }
            string productCode= purchaseResponse.productCode;
            // Both reward lists are required: a null list makes Select throw
            // ArgumentNullException, so a purchase with no rewards of one kind must carry an empty
            // list. ToList maps every reward immediately.
            var chestList = purchaseResponse.chestRewards.Select(chestRewardResponse => _chestRewardResponseToChestRewardMapper.Map(chestRewardResponse)).ToList();
            var coinList = purchaseResponse.coinRewards.Select(coinRewardResponse => _coinRewardResponseToCoinRewardMapper.Map(coinRewardResponse)).ToList();

            return new PurchaseResult(productCode, chestList, coinList);
        }


    }
}
