/*
 * Holds one IPlayer through a store-and-get pair.
 */
using Domain.Model;

namespace Assets.Scripts.Domain.Repository
{
    public interface IPlayerRepository
    {
        void Store(IPlayer player);

        IPlayer Get();
    }
}
