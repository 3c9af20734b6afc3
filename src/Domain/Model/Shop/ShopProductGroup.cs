namespace Domain.Model.Shop
{
    /// <summary>
    /// The shelves the shop shows its products on.
    /// </summary>
    public enum ShopProductGroup
    {
        SpecialOffer,
        StarterPack,
        Chest,
        Coin
    }
}
