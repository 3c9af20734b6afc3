namespace Domain.Model.Shop
{
    /// <summary>
    /// What a product item holds: a chest or an amount of coins.
    /// </summary>
    public interface IItemMetaData
    {
    }
}
