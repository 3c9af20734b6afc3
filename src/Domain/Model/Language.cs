namespace Domain.Model
{
    /// <summary>
    /// The languages the game's texts and questions come in; the name is sent to the server.
    /// </summary>
    public enum Language
    {
        es
    }
}
