/*
 * Keeps the user's id and token both in memory and in a storage DAO, loading them from storage on
 * the first read and writing through to storage on every store. SocialLink sends a social login
 * request through the REST client, turns the response into credentials and stores them before
 * passing them on. Get answers at once with a single-value observable, and falls back to a shared
 * empty credentials object when nothing is held or stored.
 */
using System;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Model;
using Domain.Repository;
using Assets.Scripts.Utils.Log;
using Data.Dao;
using Data.Model.Requests;
using Data.Model.Responses;
using Domain.Model;
using UniRx;
using UserCredentials = Data.Model.Responses.UserCredentials;

namespace Data
{
    public class UserCredentialsRepository : IUserCredentialsRepository
    {
        private readonly ITurboRestClient _turboRestClient;

        /// <summary>
        /// One shared instance is returned for the empty case, so callers can compare against it by
        /// reference.
        /// </summary>
        public static readonly IUserCredentials EmptyCredentials = new EmptyUserCredentials();

        private IUserCredentials _userCredentials;
        
        private readonly IStorageDao<UserCredentials> _storage;

        public UserCredentialsRepository(IStorageDao<UserCredentials> storageDao, ITurboRestClient turboRestClient)
        {
            _storage = storageDao;
            _turboRestClient = turboRestClient;
        }

        public IObservable<IUserCredentials> Get()
        {
            // Storage is read only while nothing is cached in memory; once credentials are held,
            // they are returned as they are, without checking storage again.
            if (_userCredentials == null && _storage.Exists())
            {
                UserCredentials credentials = _storage.Get();
                _userCredentials = new DefaultUserCredentials(credentials.UserId, credentials.Token);
            }

            return Observable.Return(_userCredentials ?? EmptyCredentials);
        }

        public void Store(IUserCredentials userCredentials)
        {
            UserCredentials storedCredentials = new UserCredentials()
            {
                UserId = userCredentials.GetUserId(),
                Token = userCredentials.GetToken()
            };
            // The memory copy is set before the storage write, so Get returns the new credentials
            // even if the write throws.
            _userCredentials = userCredentials;
            _storage.Store(storedCredentials);
        }

        /// <summary>
        /// Clears storage and the in-memory credentials, so Get returns EmptyCredentials afterwards.
        /// </summary>
        public void Delete()
        {
            _userCredentials = null;
            _storage.Delete();
        }

        public bool HasCredentials()
        {
            // Checks storage only, not the in-memory copy.
            return _storage.Exists();
        }

        public IObservable<IUserCredentials> SocialLink(string socialId, string socialProvider, string payload)
        {
            var socialLinkRequest = GetSocialLinkRequest(socialId, socialProvider, payload);

            // Store runs inside Select, so credentials are persisted for each response emitted,
            // and only once the observable is subscribed.
            return _turboRestClient.SocialLink(socialLinkRequest)
                .Select(OnReceiveSuccess)
                .Do(anonimousCredentials => DLog.Info("Login success!"));
        }

        /// <summary>
        /// Copies the three arguments into the request unchanged; no value is checked here.
        /// </summary>
        private static SocialLinkRequest GetSocialLinkRequest(string socialId, string socialProvider, string payload)
        {
            var socialLinkRequest = new SocialLinkRequest
            {
                socialId =  socialId,
                socialProvider =  socialProvider,
                payload = payload
            };

            return socialLinkRequest;
        }

        private IUserCredentials OnReceiveSuccess(UserCredentialsResponse userCredentialsResponse)
        {
            DLog.Info("User credentials received successfully");
            var userCredentials = new DefaultUserCredentials(userCredentialsResponse.userId, userCredentialsResponse.token);
            Store(userCredentials);
            return userCredentials;
        }
       
    }
}
