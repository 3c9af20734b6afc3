/*
 * Immutable data for one coin offer: cost type and cost as text, product id, title, coin amount,
 * and whether it can be bought.
 */
using Domain.Model.Shop;

namespace Ui.Models
{
    public class CoinProductDataModel
    {
        public readonly CostType CostType;
        public readonly string Cost;
        public readonly string ProductId;
        public readonly string Title;
        public readonly int Amount;
        public readonly bool BuyEnable;

        public CoinProductDataModel(CostType costType, string cost, string productId, string title, int amount, bool buyEnable)
        {
            CostType = costType;
            Cost = cost;
            ProductId = productId;
            Title = title;
            Amount = amount;
            BuyEnable = buyEnable;
        }
    }
}
