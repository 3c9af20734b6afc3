using System;
using System.Collections.Generic;
using Domain.Model.Shop;

namespace Domain.Repository
{
    /// <summary>
    /// The shop's products from the server, and buying them with coins or with a store receipt.
    /// </summary>
    public interface IShopRepository
    {
        IObservable<int> FetchAllProducts();

        Product GetShopProductByCode(string productCode);

        List<Product> GetOfferProducts();

        List<Product> GetStartPackProducts();

        List<Product> GetCoinProducts();

        List<Product> GetChestProducts();

        IObservable<PurchaseResult> BuyIapProduct(IapPurchase purchase);

        IObservable<PurchaseResult> BuyProduct(string productId);
    }
}
