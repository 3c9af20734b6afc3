using System;
using System.Collections.Generic;
using Domain.Model.Shop;
using Domain.Service.Iap;

namespace Domain.Service
{
    /// <summary>
    /// The shop's products, and buying them with coins or through the store.
    /// </summary>
    public interface IShopService
    {
        IObservable<int> InitializeTurboProduct();

        IObservable<PurchaseResult> GetPurchaseObservable(Action onErrorAction);

        IObservable<PurchaseResult> BuyWithCoins(string productId);

        void BuyWithMoney(string productId);

        List<Product> GetProducts(ShopProductGroup group);

        List<IIapProduct> GetIapProducts();

        Product GetShopProduct(string productCode);
    }
}
