namespace Domain.Service.Iap
{
    /// <summary>
    /// A store product with its price, and its receipt once bought.
    /// </summary>
    public interface IIapProduct
    {
        string ProductId { get; }

        string LocalizedPrice { get; }

        string TransactionId { get; }

        string Receipt { get; }
    }
}
