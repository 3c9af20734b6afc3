namespace Assets.Scripts.Domain.Model
{
    /// <summary>
    /// Where a card is dropped: anywhere on a lane, or at a chosen position along it.
    /// </summary>
    public enum PlacementType
    {
        Lane,
        Position
    }
}
