/*
 * Declares the game's REST backend as UniRx observables, one method per endpoint. The endpoints
 * cover login and social linking, questions, the unit collection and deck, matchmaking and match
 * results, chests, the user profile, version checks, AI players, shop products and purchases.
 * SetBaseUrl takes the server address together with a ClientVersion. Each other method takes ids
 * and request objects and emits one typed response.
 */
using System;
using Assets.Scripts.Domain.Model;
using Data.Model.Requests;
using Data.Model.Responses;
using UniRx;

namespace Assets.Scripts.Data.Client
{
    public interface ITurboRestClient
    {
        void SetBaseUrl(string url, ClientVersion clientVersion);

        /// <summary>
        /// Login and Matchmaking also take the ApiConfigurationVersion, while most calls after
        /// login identify the caller by a user or player id plus a session id.
        /// </summary>
        IObservable<LoginResponse> Login(ApiConfigurationVersion apiConfigurationVersion, LoginRequest loginRequest);

        IObservable<UserCredentialsResponse> SocialLink(SocialLinkRequest socialLinkRequest);

        IObservable<QuestionListResponse> GetQuestionsForPlayer(string playerId, string country, string language);

        IObservable<PlayerUnitCollectionResponse> GetPlayerCollection(string userId, string sessionId);

        IObservable<DeckResponse> UpdateDeck(string userId, string sessionId, UpdateDeckRequest updateDeckResponse);

        IObservable<MatchResultResponse> GetMatchResult(string userId, string sessionId, string matchId);

        IObservable<UpgradeResponse> UpgradeUnit(string playerId, string sessionId, string unitCode);

        IObservable<MatchmakingResponse> Matchmaking(string userId, string sessionId, ApiConfigurationVersion apiConfigurationVersion);

        /// <summary>
        /// Unlike the other endpoints, this one emits a raw string rather than a typed response
        /// object.
        /// </summary>
        IObservable<string> EndMatchAgainstBot(string userId, string sessionId, string matchId, EndBotMatchRequest endBotMatchRequest);
        
        IObservable<PlayerResponse> EndMatchTutorial(string userUserId, string userSessionId, EndBotMatchRequest endBotMatchRequest);

        /// <summary>
        /// The chest board type is passed as a string here, with the slot ordinal as an int.
        /// </summary>
        IObservable<ChestOpenRewardResponse> OpenChest(string userId, string sessionId, string chestBoardType, int slotOrdinal);

        IObservable<UserResponse> UpdateUserProfile(string userId, string sessionId, UpdateUserProfileRequest updateUserProfileRequest);

        IObservable<ConfigurationVersionResponse> VerifyVersion();

        IObservable<AiPlayerListResponse> GetAiPlayers();

        IObservable<AllProductResponse> GetAllProducts(string userId, string sessionId);
        
        IObservable<PurchaseResponse> BuyIapProduct(string userId, string sessionId, PurchaseOrderRequest purchaseOrderRequest);

        IObservable<PurchaseResponse> BuyTurboProduct(string userId, string sessionId, PurchaseTurboProductRequest purchaseTurboProductRequest);

        IObservable<AllChestDefinitionResponse> GetChestDefinitions();
    }
}
