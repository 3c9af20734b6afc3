namespace Domain.Model.Ai
{
    /// <summary>
    /// Gives the health an AI player starts a battle with.
    /// </summary>
    public interface IHealthProvider
    {
        int GetHealth();
    }
}
