/*
 * Immutable shop product with cost type, cost as text, product id and the items it contains.
 */
using System.Collections.Generic;
using Domain.Model.Shop;

namespace Ui.Models {
    public class ShopProductModel
    {
        public readonly CostType CostType;
        public readonly string Cost;
        public readonly string ProductId;
        /// <summary>
        /// readonly fixes only the reference; the list is the caller's own, so later changes to it
        /// show through.
        /// </summary>
        public readonly List<ShopItemModel> Items;

        public ShopProductModel(CostType costType, string cost, string productId, List<ShopItemModel> items)
        {
            CostType = costType;
            Cost = cost;
            ProductId = productId;
            Items = items;
        }
    }
}
