using Assets.Scripts.Domain.Model;

namespace Domain.Model
{
    /// <summary>
    /// The player's deck together with every unit they own.
    /// </summary>
    public interface IPlayerUnitCollection
    {
        IDeck GetDeck();

        IUnitCollection GetUnitCollection();

        void ChangeDeckUnit(int position, string unitCode);

        void ChangeCollectionUnit(IUnit unit);
    }
}
