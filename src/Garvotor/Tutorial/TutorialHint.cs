namespace Garvotor.Tutorial
{
    /// <summary>
    /// A tutorial hint the player can be shown; the manager does not tell hints apart yet.
    /// </summary>
    public enum TutorialHint
    {
    }
}
