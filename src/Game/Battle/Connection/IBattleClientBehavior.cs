namespace Game.Battle.Connection
{
    /// <summary>
    /// Pauses and resumes the battle client's updates, as the tutorial does while it talks.
    /// </summary>
    public interface IBattleClientBehavior
    {
        void Resume();

        void Stop();
    }
}
