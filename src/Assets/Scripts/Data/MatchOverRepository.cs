/*
 * Wraps the REST client's match-ending calls as observables. Each call sends the user's id and
 * session id, logs client errors, maps the reply to a domain object where needed and logs success
 * on each value. The error hooks only log, and the error still reaches the subscriber.
 */
using Assets.Scripts.Data.Client;
using Data.Mapper;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using Data.Model.Requests;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;
using System;
using System.Linq;
using UniRx;

namespace Assets.Scripts.Data
{
    public class MatchOverRepository : IMatchOverRepository
    {
        private readonly ITurboRestClient _turboRestClient;
        private readonly PlayerModelMapper _playerModelMapper;
        private readonly IMapper<MatchResultResponse, MatchUpdateResult> _matchUpdateMapper;

        public MatchOverRepository(ITurboRestClient turboRestClient, IMapper<MatchResultResponse, MatchUpdateResult> matchUpdateMapper, PlayerModelMapper playerModelMapper)
        {
            _turboRestClient = turboRestClient;
            _matchUpdateMapper = matchUpdateMapper;
            _playerModelMapper = playerModelMapper;
        }

        public IObservable<MatchUpdateResult> GetMatchResult(User user, string matchId)
        {
            // An exception thrown by the mapper inside Select becomes an OnError on the stream,
            // which the second hook logs before passing it on.
            return _turboRestClient.GetMatchResult(user.UserId, user.SessionId, matchId)
                .DoOnError(OnClientError)
                .Select(_matchUpdateMapper.Map)
                .DoOnError(OnDataMappingError)
                .Do(_ => DLog.Info("Match result success!"));

        }

        public IObservable<string> EndMatchAgainstBot(User user, string matchId, MatchResult matchResult)
        {
            // The enum is sent by its member name, so MatchResult.Win is sent as "Win".
            var endBotMatchRequest = new EndBotMatchRequest()
            {
                matchResult = matchResult.ToString()
            };

            // The string reply from the client is passed on unmapped.
            return _turboRestClient.EndMatchAgainstBot(user.UserId, user.SessionId, matchId, endBotMatchRequest)
                .DoOnError(OnClientError)
                .Do(_ => DLog.Info("End match success!"));
        }

        public IObservable<Player> EndMatchTutorial(User user, MatchResult matchResult)
        {
            var endBotMatchRequest = new EndBotMatchRequest()
            {
                matchResult = matchResult.ToString()
            };

            // The tutorial call takes no match id, and its player reply is turned into a Player by
            // the concrete player mapper.
            return _turboRestClient.EndMatchTutorial(user.UserId, user.SessionId, endBotMatchRequest)
                .DoOnError(OnClientError)
                .Select(_playerModelMapper.Map)
                .Do(_ => DLog.Info("End match success!"));
        }

        private void OnClientError(System.Exception exception)
        {
            DLog.ErrorFormat("Error in request!. {0}", exception.Message);
        }

        private void OnDataMappingError(System.Exception exception)
        {
            DLog.ErrorFormat("Error in Mapping Match result!. {0}", exception.Message);
        }
    }
}
