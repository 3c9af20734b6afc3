namespace Assets.Scripts.Domain.Repository
{
    /// <summary>
    /// Server calls for debugging; it has none yet.
    /// </summary>
    public interface IDebugRepository
    {
    }
}
