/*
 * Wraps a Unity IAP Product behind IIapProduct and exposes its id, localized price string,
 * transaction id and receipt as read-only pass-through properties that read the wrapped product
 * each time they are accessed.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Domain.Service.Iap
{
    public class IapProduct : IIapProduct
    {
        private readonly Product _product;

        public IapProduct(Product product)
        {
            _product = product;
        }

        public string ProductId
        {
            get { return _product.definition.id; }
        }

        public string LocalizedPrice
        {
            get { return _product.metadata.localizedPriceString; }
        }

        public string TransactionId
        {
            get { return _product.transactionID; }
        }

        public string Receipt
        {
            get { return _product.receipt; }
        }
    }
}
