/*
 * A shop product: its id, its cost type and amount, and the items it grants.
 */
using System;
using System.Collections.Generic;

namespace Domain.Model.Shop
{
    public class Product
    {
        public readonly string ProductId;
        public readonly CostType CostType;
        public readonly int Cost;
        public readonly List<ProductItem> Items;

        public Product(string productId, CostType costType, int cost, List<ProductItem> items)
        {
            // A product needs a non-empty id and at least one item; cost may be zero but not
            // negative.
            if (String.IsNullOrEmpty(productId))
                throw new ArgumentException(nameof(productId));
            if (items == null || items.Count == 0)
                throw new ArgumentException(nameof(items));
            if (cost < 0)
                throw new ArgumentException(nameof(cost));

            ProductId = productId;
            CostType = costType;
            Cost = cost;
            // The items list is stored as passed, not copied.
            Items = items;
        }
    }
}
