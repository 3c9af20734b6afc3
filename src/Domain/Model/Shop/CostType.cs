namespace Domain.Model.Shop
{
    /// <summary>
    /// How a product is paid: with the game's coins, or with real money through the store.
    /// </summary>
    public enum CostType
    {
        Currency,
        Market
    }
}
