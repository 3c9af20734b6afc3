namespace Domain.Model.Chest
{
    /// <summary>
    /// The kinds of chest; the server sends their names, parsed ignoring case.
    /// </summary>
    public enum ChestType
    {
        Crown,
        Small,
        Medium,
        Large,
        Tutorial_1,
        Tutorial_2,
        Tutorial_3,
        Tutorial_4,
        Tutorial_5
    }
}
