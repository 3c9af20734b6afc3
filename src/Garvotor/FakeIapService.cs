/*
 * IIapService that performs no purchases: buying and confirming do nothing, and GetProducts always
 * returns an empty list.
 */
using System.Collections.Generic;
using Domain.Service.Iap;
using UniRx;

namespace Garvotor
{
    public class FakeIapService : IIapService
    {
        public FakeIapService()
        {
        }

        public void BuyProduct(string productId)
        {
        }

        public List<IIapProduct> GetProducts()
        {
            return new List<IIapProduct>();
        }

        public void ConfirmPurchase(string productId)
        {
        }

        /// <summary>
        /// Each read builds a new Subject that nothing emits to.
        /// </summary>
        public Subject<Notification<IIapProduct>> PurchaseObservable => new Subject<Notification<IIapProduct>>();
    }
}
