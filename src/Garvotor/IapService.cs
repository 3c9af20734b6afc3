/*
 * Connects Unity IAP to IIapService and republishes purchase results through a UniRx subject. The
 * constructor hands this object to UnityPurchasing.Initialize, and Unity then calls OnInitialized
 * or OnInitializeFailed. The store controller is set only once OnInitialized runs. Purchases
 * started by BuyProduct come back through ProcessPurchase or OnPurchaseFailed, and each pushes a
 * Notification onto PurchaseObservable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils.Log;
using Domain.Service.Iap;
using UniRx;
using UnityEngine.Purchasing;

namespace Garvotor
{
    public class IapService : IStoreListener, IIapService
    {
        private IStoreController _storeController;
        private IExtensionProvider _storeExtensionProvider;

        private Action<Product, PurchaseFailureReason> _purchaseFailedHandler;
        private Func<PurchaseEventArgs, PurchaseProcessingResult> _processPurchaseHandler;

        public IapService(ConfigurationBuilder builder)
        {
            // Created before Initialize so the subject already exists when any store callback
            // pushes to it.
            PurchaseObservable = new Subject<Notification<IIapProduct>>();
            UnityPurchasing.Initialize(this, builder);
        }

        public Subject<Notification<IIapProduct>> PurchaseObservable { get; private set; }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            DLog.ErrorFormat("Could not initialize IAP {0}", error.ToString());
            // Listed reasons get an extra log line; any other reason gets only the generic error
            // above.
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    DLog.Error("Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    DLog.Info("Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    DLog.Info("No products available for purchase!");
                    break;
            }
        }

        public void BuyProduct(string productId)
        {
            if (IsInitialized())
            {
                // WithID can return null for an unknown id; the next check covers that and
                // products not available to purchase.
                var product = _storeController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    DLog.Info(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    _storeController.InitiatePurchase(product);
                }
                else
                {
                    DLog.Info("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                DLog.Info("BuyProductID FAIL. Not initialized.");
            }
        }

        public List<IIapProduct> GetProducts()
        {
            if (_storeController != null)
            {
                var products = _storeController.products;
                // Falls back to an empty array if the store reports null, so the result is an
                // empty list rather than an exception.
                var all = products.all ?? new Product[0];
                var iapProducts = all.Select(UnityProductToIapProduct);
                return iapProducts.ToList();
            }
            return new List<IIapProduct>();
        }

        private IIapProduct UnityProductToIapProduct(Product product)
        {
            return new IapProduct(product);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var observable = UniRx.Notification.CreateOnNext(UnityProductToIapProduct(e.purchasedProduct));
            PurchaseObservable.OnNext(observable);
            // Pending leaves the purchase open until ConfirmPurchase calls ConfirmPendingPurchase,
            // so subscribers must confirm after handling the product.
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            // The failure travels as an OnError-kind notification inside OnNext, so the subject
            // does not terminate and keeps delivering later purchases; product and reason are not
            // included.
            Notification<IIapProduct> observable = UniRx.Notification.CreateOnError<IIapProduct>(new Exception());
            PurchaseObservable.OnNext(observable);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
            _storeExtensionProvider = extensions;

            ConfirmPendingProducts();
        }

        private void ConfirmPendingProducts()
        {
            // At startup, every product that still has a transactionID is confirmed.
            foreach (Product product in _storeController.products.all)
            {
                if (product.transactionID != null)
                {
                    ConfirmPurchase(product.definition.id);
                }
            }
        }

        public void ConfirmPurchase(string productId)
        {
            // Dereferences _storeController without a check, so this may only be called after
            // OnInitialized.
            Product product = _storeController.products.WithID(productId);
            _storeController.ConfirmPendingPurchase(product);
       }

        private bool IsInitialized()
        {
            return _storeController != null && _storeExtensionProvider != null;
        }
    }
}
