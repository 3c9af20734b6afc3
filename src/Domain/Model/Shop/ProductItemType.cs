namespace Domain.Model.Shop
{
    /// <summary>
    /// What one item of a product grants.
    /// </summary>
    public enum ProductItemType
    {
        Coin,
        Chest
    }
}
