using System.Collections.Generic;
using Domain.Service.Iap;
using UniRx;

namespace Garvotor
{
    /// <summary>
    /// The store: its products, buying one, and confirming a purchase the server has granted.
    /// </summary>
    public interface IIapService
    {
        void BuyProduct(string productId);

        List<IIapProduct> GetProducts();

        void ConfirmPurchase(string productId);

        Subject<Notification<IIapProduct>> PurchaseObservable { get; }
    }
}
