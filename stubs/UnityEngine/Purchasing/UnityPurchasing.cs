// Unity IAP stand-in that never takes payment: starting the store, and the store itself, which declines every purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Starts the store.
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>
        /// Starts a store with the catalogue. On the next frame the listener gets OnInitialized with one product per
        /// catalogue entry (or OnInitializeFailed(NoProductsAvailable) for an empty catalogue).
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new GameObject("IAP stand-in").AddComponent<StandInStore>();
            Product[] products = builder.Products
                .Select(d => new Product(d, new ProductMetadata("0.99 USD")))
                .ToArray();
            store.Begin(listener, new ProductCollection(products));
        }
    }

    /// <summary>
    /// The store: a hidden behaviour that answers on the frame after each call. No purchase is ever paid.
    /// </summary>
    internal class StandInStore : MonoBehaviour, IStoreController, IExtensionProvider
    {
        private readonly List<KeyValuePair<int, Action>> _due = new List<KeyValuePair<int, Action>>();
        private IStoreListener _listener;

        /// <summary>The store's products.</summary>
        public ProductCollection products { get; private set; }

        /// <summary>Keeps the listener and products and reports the start on the next frame.</summary>
        internal void Begin(IStoreListener listener, ProductCollection collection)
        {
            _listener = listener;
            products = collection;
            Later(() =>
            {
                if (products.all.Length == 0)
                {
                    _listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    _listener.OnInitialized(this, this);
                }
            });
        }

        /// <summary>Declines the purchase on the next frame: the listener gets OnPurchaseFailed(PaymentDeclined).</summary>
        public void InitiatePurchase(Product product)
        {
            Later(() =>
            {
                Debug.Log("IAP stand-in: purchase of " + product.definition.id + " declined (no store here)");
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }

        /// <summary>Logs the confirmation; nothing is pending here.</summary>
        public void ConfirmPendingPurchase(Product product)
        {
            Debug.Log("IAP stand-in: confirmed " + (product == null ? "nothing" : product.definition.id));
        }

        private void Later(Action action)
        {
            _due.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        private void Update()
        {
            int now = Time.frameCount;
            List<KeyValuePair<int, Action>> ready = _due.Where(d => d.Key < now).ToList();
            _due.RemoveAll(d => d.Key < now);
            foreach (KeyValuePair<int, Action> entry in ready)
            {
                entry.Value();
            }
        }
    }
}
