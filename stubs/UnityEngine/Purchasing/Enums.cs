// Unity IAP stand-in that never takes payment: the enums of the purchasing API.

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// How a product is bought.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    /// <summary>
    /// What a listener's ProcessPurchase answers: the purchase is finished, or stays open until confirmed.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    /// <summary>
    /// Why a purchase failed; this stand-in always declines the payment.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    /// <summary>
    /// Why the store could not start.
    /// </summary>
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }
}
