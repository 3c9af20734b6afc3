/*
 * Validates a matchmaking response and turns it into a MatchmakingResult with the server URL, the
 * match id, and player and opponent entries, each with its list of units. Map checks the top-level
 * response, CreateMatchMakingResult checks the two strings, and the Create helpers descend through
 * player, unit list and unit, each rejecting null. Any failed check throws ArgumentNullException
 * named after the field or argument, so the caller never receives a partial result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using Domain.Mapper;
using JetBrains.Annotations;

namespace Assets.Scripts.Data.Mapper
{
    public class MatchMakingResultModelToMatchMakingResultMapper : IMapper<MatchmakingResponse, MatchmakingResult>
    {
        public MatchmakingResult Map(MatchmakingResponse matchmakingResponse)
        {
            if (matchmakingResponse == null)
            {
                throw new ArgumentNullException("matchmakingResponse");
            }

            return CreateMatchMakingResult(matchmakingResponse);
        }

        private MatchmakingResult CreateMatchMakingResult(MatchmakingResponse matchmakingResponse)
        {
            // Both strings must be non-empty as well as non-null; an empty matchId throws
            // ArgumentNullException with "matchId" as its parameter name.
            CheckNullOrEmpty(matchmakingResponse.multiplayerServerUrl, "multiplayerServerUrl");
            CheckNullOrEmpty(matchmakingResponse.matchId, "matchId");

            // The local player and the opponent share one builder, so the same null rules apply to
            // both, and a missing opponent fails the whole mapping just as a missing player does.
            MatchmakingPlayer playerMatchmakingPlayer = CreateMatchmakingPlayer(matchmakingResponse.matchmakingPlayer);
            MatchmakingPlayer opponentmatchmakingPlayer = CreateMatchmakingPlayer(matchmakingResponse.matchmakingOpponent);

            return new MatchmakingResult(
                matchmakingResponse.multiplayerServerUrl,
                matchmakingResponse.matchId,
                playerMatchmakingPlayer,
                opponentmatchmakingPlayer);
        }

        private MatchmakingPlayer CreateMatchmakingPlayer(MatchmakingPlayerResponse matchmakingPlayerResponse)
        {
            if (matchmakingPlayerResponse == null)
            {
                throw new ArgumentNullException("matchmakingPlayerResponse");
            }

            IList<MatchmakingPlayerUnit> matchmakingPlayerUnits = CreateMatchmakingPlayerUnits(matchmakingPlayerResponse.matchmakingPlayerUnits);
            return new MatchmakingPlayer(
                matchmakingPlayerResponse.playerId,
                matchmakingPlayerResponse.username,
                matchmakingPlayerResponse.eloRating,
                matchmakingPlayerResponse.health,
                matchmakingPlayerUnits,
                matchmakingPlayerResponse.human);
        }

        private IList<MatchmakingPlayerUnit> CreateMatchmakingPlayerUnits(IList<MatchmakingPlayerUnitResponse> matchmakingPlayerUnitsModel)
        {
            if (matchmakingPlayerUnitsModel == null)
            {
                throw new ArgumentNullException("matchmakingPlayerUnitsModel");
            }

            // An empty unit list is accepted and yields an empty list; only the list itself and
            // its individual entries must be non-null.
            return matchmakingPlayerUnitsModel.Select(CreateMatchmakingPlayerUnit).ToList();
        }

        private MatchmakingPlayerUnit CreateMatchmakingPlayerUnit(MatchmakingPlayerUnitResponse matchmakingPlayerUnitResponse)
        {
            if (matchmakingPlayerUnitResponse == null)
            {
                throw new ArgumentNullException("matchmakingPlayerUnitResponse");
            }

            return new MatchmakingPlayerUnit(matchmakingPlayerUnitResponse.code, matchmakingPlayerUnitResponse.level);
        }

        /// <summary>
        /// The second argument becomes the exception's parameter name, not its message, and empty
        /// strings raise the same ArgumentNullException type as null.
        /// </summary>
        private static void CheckNullOrEmpty([NotNull] string fieldValue, string message)
        {
            if (string.IsNullOrEmpty(fieldValue))
            {
                throw new ArgumentNullException(message);
            }
        }
    }
}
