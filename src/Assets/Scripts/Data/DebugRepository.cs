/*
 * Implements IDebugRepository; the constructor accepts a REST client and a user repository but
 * keeps no state.
 */
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Repository;
using UniRx;


namespace Assets.Scripts.Data
{
    public class DebugRepository : IDebugRepository
    {
        public DebugRepository(ITurboRestClient turboRestClient, IUserRepository userRepository)
        {
        }
    }
}
