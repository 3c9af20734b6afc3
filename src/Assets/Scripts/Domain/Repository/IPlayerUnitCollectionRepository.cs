/*
 * Keeps the player's unit collection and deck. The collection is fetched for a User, edited
 * locally one deck position or unit at a time, and sent with UpdateDeck, which emits a bool.
 * UpgradeUnit upgrades one unit by its code.
 */
using System;
using Assets.Scripts.Domain.Model;
using Domain.Model;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
    public interface IPlayerUnitCollectionRepository
    {
        IPlayerUnitCollection GetPlayerUnitCollection();          

        IObservable<IPlayerUnitCollection> FetchCollection(User user); 

        IObservable<bool> UpdateDeck(User user); 

        IObservable<UnitUpgradeResult> UpgradeUnit(User user, string unitCode); 

        void StoreDeckUnit(int position, string unitCode); 

        void StoreCollectionUnit(IUnit unit);

        void ClearPlayerUnitCollection();

        void StorePlayerUnitCollection(IPlayerUnitCollection playerUnitCollection);
    }
}
