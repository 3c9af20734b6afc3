/*
 * Shop catalogue split into coin, offer, chest and start pack product lists. Each list holds the
 * same ProductResponse shape.
 */
using Domain.Model.Shop;
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class AllProductResponse
    {
        public List<ProductResponse> coinsProducts;
        public List<ProductResponse> offerProducts;

        public List<ProductResponse> chestProducts;

        public List<ProductResponse> startPackProducts;

    }
}
