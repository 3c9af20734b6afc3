/*
 * Holds one player in memory: Store replaces it, and Get returns it, or null if nothing was stored
 * yet.
 */
using Assets.Scripts.Domain.Repository;
using Domain.Model;

namespace Assets.Scripts.Data
{ 
    public class PlayerRepository : IPlayerRepository
    {
        private IPlayer _player;

        public PlayerRepository()
        {
        }

        public void Store(IPlayer player)
        {
            _player = player;
        }

        public IPlayer Get()
        {
            return _player;
        }
    }
}
