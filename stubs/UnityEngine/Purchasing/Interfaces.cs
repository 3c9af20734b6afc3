// Unity IAP stand-in that never takes payment: the interfaces between the game and the store.

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Receives the store's answers.
    /// </summary>
    public interface IStoreListener
    {
        /// <summary>Called once the store is ready, with the controller that buys products.</summary>
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        /// <summary>Called when the store could not start.</summary>
        void OnInitializeFailed(InitializationFailureReason error);

        /// <summary>Called for a paid purchase; this stand-in never calls it.</summary>
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        /// <summary>Called when a purchase fails.</summary>
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    /// <summary>
    /// Starts purchases and confirms pending ones.
    /// </summary>
    public interface IStoreController
    {
        /// <summary>The store's products.</summary>
        ProductCollection products { get; }

        /// <summary>Starts buying the product; the answer comes to the listener on a later frame.</summary>
        void InitiatePurchase(Product product);

        /// <summary>Closes a purchase that ProcessPurchase left pending.</summary>
        void ConfirmPendingPurchase(Product product);
    }

    /// <summary>
    /// Gives store-specific extensions; this stand-in has none.
    /// </summary>
    public interface IExtensionProvider
    {
    }

    /// <summary>
    /// A store back end to configure purchasing with.
    /// </summary>
    public interface IPurchasingModule
    {
    }
}
