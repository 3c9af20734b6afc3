/*
 * Runs matchmaking through the REST client, maps the response into a MatchmakingResult, and caches
 * the latest result so GetMatchmakingResult can return it later. FindOpponent clears the cache
 * when it is called, but the request runs only when the returned observable is subscribed. Until a
 * response is mapped, GetMatchmakingResult returns null, and it stays null if the request or the
 * mapping fails.
 */
using System;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using Data.Model.Responses;
using Domain.Mapper;
using UniRx;

namespace Assets.Scripts.Data
{
    public class FindOpponentRepository : IFindOpponentRepository
    {
        private readonly ITurboRestClient _turboRestClient;
        private MatchmakingResult _matchmakingResult;
        private readonly IMapper<MatchmakingResponse, MatchmakingResult> _matchmakingMapper;

        public FindOpponentRepository(ITurboRestClient turboRestClient, IMapper<MatchmakingResponse, MatchmakingResult> matchmakingMapper)
        {
            _turboRestClient = turboRestClient;
            _matchmakingMapper = matchmakingMapper;
        }

        public IObservable<MatchmakingResult> FindOpponent(User user, ApiConfigurationVersion apiConfigurationVersion)
        {
            // Clearing happens when FindOpponent is called, not on subscription, so a stale result
            // is dropped even if the caller never subscribes.
            Clear();
            return _turboRestClient.Matchmaking(user.UserId, user.SessionId, apiConfigurationVersion)
                .Select(_matchmakingMapper.Map)
                .Do(matchmakingResult => _matchmakingResult = matchmakingResult)
                .Do(_ => DLog.Info("Find opponent success!"));
        }

        public MatchmakingResult GetMatchmakingResult()
        {
            return _matchmakingResult;
        }

        public void Clear()
        {
            _matchmakingResult = null;
        }
    }
}
