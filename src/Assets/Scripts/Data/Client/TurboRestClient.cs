/*
 * Builds one HTTP request per game-server endpoint with WebRequestBuilder, serializing request
 * bodies with JsonUtils, and hands each request to Request<T>. Request<T> returns an observable
 * that sends the request in a coroutine when subscribed, then deserializes the response text into
 * the typed response. The base URL, client version and platform are shared by every endpoint
 * method and are read each time a request is built, so a later SetBaseUrl call affects only
 * requests built after it. Status codes 200–399 produce a value, 400–499 fail with
 * ClientApplicationException, 500 and above fail with a generic server error, and anything else
 * fails with the request's error text.
 */
using System;
using System.Collections;
using Assets.Scripts.data;
using Assets.Scripts.Data.Exception;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Utils.Log;
using Data.Model.Requests;
using Data.Model.Responses;
using Garvotor.Json;
using UniRx;
using UnityEngine.Networking;

namespace Assets.Scripts.Data.Client
{
    public class TurboRestClient : ITurboRestClient
    {
        /// <summary>
        /// Assigned only by SetBaseUrl, which the constructor calls, so these are never
        /// null-initialized when an endpoint method runs unless the supplied values were null.
        /// </summary>
        private String _platform;
        private String _version;
        private String _baseUrl;

        /// <summary>
        /// Header names sent to the server; the session header accompanies every per-player
        /// endpoint.
        /// </summary>
        private const string SessionId = "sessionId";
        private const string Version = "version";
        private const string Platform = "platform";
        private const string Configuration = "configuration";
        /// <summary>
        /// These three limits split status codes into disjoint ranges: [200,400) success, [400,500)
        /// client error, [500,∞) server error.
        /// </summary>
        private const long BadRequest = 400L;
        private const long InternalServerError = 500L;
        private const long OK = 200L;

        public TurboRestClient(String baseUrl, ClientVersion clientVersion)
        {
            SetBaseUrl(baseUrl, clientVersion);
        }

        /// <summary>
        /// Can be called again to point the client at another server or version; requests already
        /// built keep the URL they were built with.
        /// </summary>
        public void SetBaseUrl(String baseUrl, ClientVersion clientVersion)
        {
            _baseUrl = baseUrl;
            _version = clientVersion.GetVersion();
            _platform = clientVersion.GetPlatform();
            DLog.InfoFormat("Client version {0} and platform {1}", _version, _platform);
        }
        
        /// <summary>
        /// Login is a POST that carries version, platform and configuration-version headers but no
        /// session header, since the session comes from its response.
        /// </summary>
        public IObservable<LoginResponse> Login(ApiConfigurationVersion apiConfigurationVersion, LoginRequest loginRequest)
        {
            var builder = new WebRequestBuilder(_baseUrl, "/login");
            var body = JsonUtils.ToJson(loginRequest);
            var request = builder.Body(body)
                .Post()
                .Header(Version, _version)
                .Header(Platform, _platform)
                .Header(Configuration, apiConfigurationVersion.GetCurrentConfigurationVersion())
                .Build();

            return Request<LoginResponse>(request);
        }

        /// <summary>
        /// PUT with no session or version headers; only the serialized request body identifies the
        /// caller.
        /// </summary>
        public IObservable<UserCredentialsResponse> SocialLink(SocialLinkRequest socialLinkRequest)
        {
            var builder = new WebRequestBuilder(_baseUrl, "/social");
            var body = JsonUtils.ToJson(socialLinkRequest);
            var request = builder.Body(body)
                .Put()
                .Build();

            return Request<UserCredentialsResponse>(request);
        }

        public IObservable<QuestionListResponse> GetQuestionsForPlayer(string playerId, string country, string language)
        {
            // The query string is formatted straight into the path instead of using
            // WebRequestBuilder.Param; UriBuilder keeps it because no params are added, so the
            // values go out as given.
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/questions?playerId={0}&country={1}&language={2}", playerId, country, language));
            UnityWebRequest request = builder.Get().Build();

            return Request<QuestionListResponse>(request);
        }

        public IObservable<PlayerUnitCollectionResponse> GetPlayerCollection(string userId, string sessionId)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/decks", userId));
            var request = builder.Get()
                .Header(SessionId, sessionId)
                .Build();

            return Request<PlayerUnitCollectionResponse>(request);
        }

        public IObservable<DeckResponse> UpdateDeck(string userId, string sessionId, UpdateDeckRequest updateDeckResponse)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/decks", userId));
            var request = builder.Body(JsonUtils.ToJson(updateDeckResponse))
                .Put()
                .Header(SessionId, sessionId)
                .Build();

            return Request<DeckResponse>(request);
        }

        public IObservable<MatchResultResponse> GetMatchResult(string userId, string sessionId, string matchId)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/matches/{1}", userId, matchId));
            var request = builder.Get()
                .Header(SessionId, sessionId)
                .Build();

            return Request<MatchResultResponse>(request);
        }

        public IObservable<UpgradeResponse> UpgradeUnit(String playerId, String sessionId, String unitCode)
        {
            var builder = new WebRequestBuilder(_baseUrl,
                String.Format("/players/{0}/units/{1}/upgrade", playerId, unitCode));
            // An empty string is serialized as the body because Put invokes the delegate that Body
            // creates; without a Body call first, Put would fail.
            var body = JsonUtils.ToJson(String.Empty);
            var request = builder.Body(body)
                .Put()
                .Header(SessionId, sessionId)
                .Build();

            return Request<UpgradeResponse>(request);
        }

        public IObservable<MatchmakingResponse> Matchmaking(string userId, string sessionId, ApiConfigurationVersion apiConfigurationVersion)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/matchmaking", userId));
            var body = JsonUtils.ToJson(String.Empty);
            var request = builder.Body(body)
                .Post()
                .Header(SessionId, sessionId)
                .Header(Version, _version)
                .Header(Platform, _platform)
                .Header(Configuration, apiConfigurationVersion.GetCurrentConfigurationVersion())
                .Build();

            return Request<MatchmakingResponse>(request);
        }

        /// <summary>
        /// The response text is deserialized with ToObject&lt;String&gt;, so the caller receives
        /// whatever string JsonUtils produces from the body.
        /// </summary>
        public IObservable<String> EndMatchAgainstBot(string userId, string sessionId, string matchId, EndBotMatchRequest endBotMatchRequest)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/matches/{1}/bot", userId, matchId));
            var request = builder.Body(JsonUtils.ToJson(endBotMatchRequest))
                .Put()
                .Header(SessionId, sessionId)
                .Build();

            return Request<String>(request);
        }

        public IObservable<PlayerResponse> EndMatchTutorial(string userId, string sessionId, EndBotMatchRequest endBotMatchRequest)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/tutorials", userId));
            var request = builder.Body(JsonUtils.ToJson(endBotMatchRequest))
                .Put()
                .Header(SessionId, sessionId)
                .Build();

            return Request<PlayerResponse>(request);
        }

        public IObservable<ChestOpenRewardResponse> OpenChest(string userId, string sessionId, string chestBoardType, int slotOrdinal)
        {
            string resource = String.Format("/players/{0}/chests?boardType={1}&slotOrdinal={2}", userId, chestBoardType, slotOrdinal);
            var builder = new WebRequestBuilder(_baseUrl, resource);
            var request = builder.Body(JsonUtils.ToJson(String.Empty))
                .Put()
                .Header(SessionId, sessionId)
                .Build();

            return Request<ChestOpenRewardResponse>(request);
        }

        public IObservable<UserResponse> UpdateUserProfile(string userId, string sessionId, UpdateUserProfileRequest updateUserProfileRequest)
        {
            String resource = String.Format("/users/{0}", userId);
            var builder = new WebRequestBuilder(_baseUrl, resource);
            var request = builder.Body(JsonUtils.ToJson(updateUserProfileRequest)).Put()
                .Header(SessionId, sessionId)
                .Build();

            return Request<UserResponse>(request);
        }

        public IObservable<ConfigurationVersionResponse> VerifyVersion()
        {
            String resource = "/versions";
            var builder = new WebRequestBuilder(_baseUrl, resource);
            // Body is set but Get builds a plain GET from the URI alone, so the serialized body is
            // not attached to this request.
            var request = builder.Body(JsonUtils.ToJson(String.Empty))
                .Get()
                .Header(Version, _version)
                .Header(Platform, _platform)
                .Build();

            return Request<ConfigurationVersionResponse>(request);
        }
        
        public IObservable<AiPlayerListResponse> GetAiPlayers()
        {
            var builder = new WebRequestBuilder(_baseUrl, "/aiplayers");
            UnityWebRequest request = builder.Get().Build();

            // Passes 1 explicitly, which equals the default, so this endpoint behaves like the
            // others.
            return Request<AiPlayerListResponse>(request, 1);
        }
        
        public IObservable<AllProductResponse> GetAllProducts(string userId, string sessionId)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/products", userId));
            var request = builder.Get().
                Header(SessionId, sessionId).
                Build();

            return Request<AllProductResponse>(request);
        }
        
        public IObservable<PurchaseResponse> BuyIapProduct(string userId, string sessionId,
            PurchaseOrderRequest purchaseOrderRequest)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/shops/markets", userId));

            String body = JsonUtils.ToJson(purchaseOrderRequest);

            // Unlike BuyTurboProduct, this purchase also sends version and platform headers,
            // though no configuration header.
            UnityWebRequest request = builder.Body(body)
                .Post()
                .Header(SessionId, sessionId)
                .Header(Version, _version)
                .Header(Platform, _platform)
                .Build();

            return Request<PurchaseResponse>(request);
        }
        
        public IObservable<PurchaseResponse> BuyTurboProduct(string userId, string sessionId, PurchaseTurboProductRequest purchaseTurboProductRequest)
        {
            var builder = new WebRequestBuilder(_baseUrl, String.Format("/players/{0}/shops", userId));
            String body = JsonUtils.ToJson(purchaseTurboProductRequest);
            UnityWebRequest request = builder.Body(body)
                .Post()
                .Header(SessionId, sessionId)
                .Build();

            return Request<PurchaseResponse>(request);
        }

        public IObservable<AllChestDefinitionResponse> GetChestDefinitions()
        {
            var builder = new WebRequestBuilder(_baseUrl, "/chests");
            UnityWebRequest request = builder.Get().Build();

            return Request<AllChestDefinitionResponse>(request);
        }

        /// <summary>
        /// FromCoroutine starts ExecuteRequest only when the observable is subscribed; the emitted
        /// DownloadHandler's text is mapped to T, and Take ends the sequence after
        /// expectedEmissions values. ExecuteRequest emits at most one value, so with the default of
        /// 1 the sequence ends right after the response is mapped.
        /// </summary>
        private IObservable<T> Request<T>(UnityWebRequest request, int expectedEmissions = 1)
        {
            return Observable.FromCoroutine<DownloadHandler>(observer => ExecuteRequest(request, observer))
                .Select(dh => JsonUtils.ToObject<T>(dh.text)).Take(expectedEmissions);
        }

        /// <summary>
        /// Yields until the request finishes, then reports exactly one outcome to the observer: a
        /// transport failure becomes an exception with the request's error text; otherwise the
        /// status code picks success or one of three error kinds.
        /// </summary>
        private IEnumerator ExecuteRequest(UnityWebRequest unityWebRequest,
            IObserver<DownloadHandler> observer)
        {
            yield return unityWebRequest.Send();

            // Transport-level failures (no HTTP response) are checked before status codes, since
            // responseCode is not meaningful then.
            if (unityWebRequest.isError)
            {
                observer.OnError(new System.Exception(unityWebRequest.error));
            }
            else
            {
                var responseCode = unityWebRequest.responseCode;

                // These four checks are separate ifs, but their ranges are disjoint, so exactly
                // one fires. For example, 404 gives ClientApplicationException(404), 302 counts as
                // success and emits the handler, and 503 gives the fixed server-error message.
                if (IsSuccess(responseCode))
                {
                    observer.OnNext(unityWebRequest.downloadHandler);
                }
                if (IsClientError(responseCode))
                {
                    observer.OnError(new ClientApplicationException(responseCode));
                }
                if (IsServerError(responseCode))
                {
                    observer.OnError(new System.Exception("Error in server. Connection refused!"));
                }
                if (DefaultResponseCode(responseCode))
                {
                    observer.OnError(new System.Exception(unityWebRequest.error));
                }
            }
            
        }

        private bool DefaultResponseCode(long responseCode)
        {
            // True only for codes below 200 (such as 0 or 1xx), because the other three predicates
            // together cover every code from 200 upward.
            return !IsSuccess(responseCode) && !IsClientError(responseCode) && !IsServerError(responseCode);
        }

        private bool IsServerError(long responseCode)
        {
            // No upper bound, so any code of 500 or above, for example 503 or 599, is treated as a
            // server error.
            return responseCode >= InternalServerError;
        }

        private bool IsClientError(long responseCode)
        {
            return responseCode >= BadRequest &&
                   responseCode < InternalServerError;
        }

        private bool IsSuccess(long responseCode)
        {
            return responseCode >= OK && responseCode < BadRequest;
        }
    }
}
