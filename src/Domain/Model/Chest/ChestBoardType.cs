namespace Domain.Model.Chest
{
    /// <summary>
    /// The player's chest boards: the one filled by crowns and the one the tutorial hands out.
    /// </summary>
    public enum ChestBoardType
    {
        Crown,
        Tutorial
    }
}
