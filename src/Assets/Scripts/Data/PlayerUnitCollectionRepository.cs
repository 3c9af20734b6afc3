/*
 * Keeps the player's unit collection in memory and mirrors it into a storage DAO, using the REST
 * client to fetch the collection, update the deck and upgrade units. A fetch stores the raw
 * response, maps it to the domain collection and caches the result in _playerUnitCollection. Each
 * local edit changes that cached object and then maps it back to the response shape to persist it.
 * Every call that reads the collection, including the local edits and UpdateDeck, needs an earlier
 * successful fetch or StorePlayerUnitCollection, or it gets InvalidOperationException.
 */
using System;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using Data.Dao;
using Data.Model.Requests;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;
using UniRx;

namespace Assets.Scripts.Data
{
    public class PlayerUnitCollectionRepository : IPlayerUnitCollectionRepository
    {
        /// <summary>
        /// Message of the InvalidOperationException that GetPlayerUnitCollection throws when
        /// nothing has been cached yet.
        /// </summary>
        public const string ErrorCollectionNotPresent = "Attempted to use player collection without fetching";

        private readonly ITurboRestClient _turboRestClient;
        /// <summary>
        /// Mappers run in both directions: response to domain for fetched data, and domain back to
        /// the response shape so local edits persist in the same format a fetch stores.
        /// </summary>
        private readonly IMapper<PlayerUnitCollectionResponse, IPlayerUnitCollection> _collectionModelToCollectionMapper;
        private readonly IMapper<IPlayerUnitCollection, PlayerUnitCollectionResponse> _collectionToCollectionModelMapper;
        private readonly IMapper<UpgradeResponse, UnitUpgradeResult> _upgradeResponseToUnitUpgradeResultMapper;
        private readonly IMapper<IDeck, UpdateDeckRequest> _deckToUpdateDeckRequestMapper;
        private readonly IStorageDao<PlayerUnitCollectionResponse> _storageDao;
        /// <summary>
        /// In-memory collection; null until a fetch completes or StorePlayerUnitCollection runs.
        /// </summary>
        private IPlayerUnitCollection _playerUnitCollection;

        public PlayerUnitCollectionRepository(ITurboRestClient turboRestClient, IStorageDao<PlayerUnitCollectionResponse> storageDao,
                                              IMapper<PlayerUnitCollectionResponse, IPlayerUnitCollection> collectionModelToCollectionMapper,
                                              IMapper<IPlayerUnitCollection, PlayerUnitCollectionResponse> collectionToCollectionModelMapper,
                                              IMapper<UpgradeResponse, UnitUpgradeResult> upgradeResponseToUnitUpgradeResultMapper,
                                              IMapper<IDeck, UpdateDeckRequest> deckToUpdateDeckRequestMapper)
        {
            _turboRestClient = turboRestClient;
            _storageDao = storageDao;

            _collectionModelToCollectionMapper = collectionModelToCollectionMapper;
            _collectionToCollectionModelMapper = collectionToCollectionModelMapper;
            _upgradeResponseToUnitUpgradeResultMapper = upgradeResponseToUnitUpgradeResultMapper;
            _deckToUpdateDeckRequestMapper = deckToUpdateDeckRequestMapper;
        }

        public IObservable<IPlayerUnitCollection> FetchCollection(User user)
        {
            DLog.Info("Player collection not found in storage. Requesting one");
            return FetchCollectionFromRestClient(user);
        }

        private IObservable<IPlayerUnitCollection> FetchCollectionFromRestClient(User user)
        {
            // The raw response is stored before mapping, and the cache is set only after mapping
            // succeeds, so a mapping error leaves the in-memory collection as it was.
            return _turboRestClient
                .GetPlayerCollection(user.UserId, user.SessionId)
                .Do(response => _storageDao.Store(response))
                .Select(_collectionModelToCollectionMapper.Map)
                .Do(collection => _playerUnitCollection = collection);
        }

        public IObservable<bool> UpdateDeck(User user)
        {
            // Defer reads the deck when the observable is subscribed rather than when UpdateDeck
            // is called, so it picks up deck edits made in between; any server response becomes
            // true, and failures arrive as errors.
            return Observable
                .Defer(() => Observable.Return(GetPlayerUnitCollection().GetDeck()))
                .Select(_deckToUpdateDeckRequestMapper.Map)
                .SelectMany(request => _turboRestClient.UpdateDeck(user.UserId, user.SessionId, request))
                .Select(_ => true)
                .Do(_ => DLog.Info("Deck updated successfully!"));
        }

        public void StoreDeckUnit(int position, string unitCode)
        {
            var collection = GetPlayerUnitCollection();
            collection.ChangeDeckUnit(position, unitCode);
            // Persisting right after the edit keeps the stored copy in step with the cached object
            // that other callers read.
            PersistCollection(collection);
        }

        public void StoreCollectionUnit(IUnit unit)
        {
            var collection = GetPlayerUnitCollection();
            collection.ChangeCollectionUnit(unit);
            PersistCollection(collection);
        }

        private void PersistCollection(IPlayerUnitCollection collection)
        {
            _storageDao.Store(_collectionToCollectionModelMapper.Map(collection));
        }

        public IPlayerUnitCollection GetPlayerUnitCollection()
        {
            if (_playerUnitCollection == null)
                throw new InvalidOperationException(ErrorCollectionNotPresent);

            return _playerUnitCollection;
        }

        private void OnStoredCollectionLoadError(System.Exception exception)
        {
            DLog.Exception(exception);
            DLog.Warning("Couldn't load player's collection from storage. Fetching a new one.");
            _storageDao.Delete();
        }

        public void ClearPlayerUnitCollection()
        {
            _storageDao.Delete();
        }

        public void StorePlayerUnitCollection(IPlayerUnitCollection playerUnitCollection)
        {
            // The old stored copy is deleted before the new one is written, and the cache is
            // replaced last.
            ClearPlayerUnitCollection();
            PersistCollection(playerUnitCollection);
            _playerUnitCollection = playerUnitCollection;
        }

        public IObservable<UnitUpgradeResult> UpgradeUnit(User user, string unitCode)
        {
            // Only maps the server's result; the cached collection is not changed here.
            return _turboRestClient
                .UpgradeUnit(user.UserId, user.SessionId, unitCode)
                .Select(_upgradeResponseToUnitUpgradeResultMapper.Map);
        }
    }
}
