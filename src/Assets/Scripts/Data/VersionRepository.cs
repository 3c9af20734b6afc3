/*
 * Asks the server for its current configuration version and caches it as an
 * ApiConfigurationVersion, with the caching done inside the returned observable.
 */
using System;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Data.Model.Responses;
using UniRx;

namespace Assets.Scripts.Data
{
    public class VersionRepository : IVersionRepository
    {
        private readonly ITurboRestClient _turboRestClient;

        private ApiConfigurationVersion _apiConfigurationVersion;

        public VersionRepository(ITurboRestClient turboRestClient)
        {
            _turboRestClient = turboRestClient;
        }

        public IObservable<ApiConfigurationVersion> VerifyVersion()
        {
            // The assignment sits inside Select, so the cache is set only when a subscriber
            // receives a response, and it is set again on each response.
            return _turboRestClient.VerifyVersion()
                .Select(response =>
                    _apiConfigurationVersion = new ApiConfigurationVersion(response.currentConfigurationVersion));
        }

        /// <summary>
        /// Returns null until a VerifyVersion observable has been subscribed and has emitted.
        /// </summary>
        public ApiConfigurationVersion GetApiConfigurationVersion()
        {
            return _apiConfigurationVersion;
        }
    }
}
