/*
 * Turns a server match result into a MatchUpdateResult. The player response goes through the
 * injected player mapper, and the result string is parsed into a MatchResult. Each chest board
 * response is mapped in list order, and the four Elo figures plus the parsed result form a
 * RatingScore. A null response or an unknown result string throws rather than giving a partial
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Data.Mapper;
using Domain.Mapper;
using Data.Model.Responses;
using Domain.Model;

namespace Assets.Scripts.Data.Mapper
{
    public class UpdateRatingModelToRatingUpdateResultMapper : IMapper<MatchResultResponse, MatchUpdateResult>
    {
        private readonly IMapper<PlayerResponse, Player> _playerModelMapper;
        private readonly PlayerChestBoardResponseToPlayerChestBoardMapper _playerChestBoardResponseToPlayerChestBoardMapper;


        public UpdateRatingModelToRatingUpdateResultMapper(IMapper<PlayerResponse, Player> playerModelMapper,
            PlayerChestBoardResponseToPlayerChestBoardMapper chestBoardMapper)
        {
            _playerModelMapper = playerModelMapper;
            _playerChestBoardResponseToPlayerChestBoardMapper = chestBoardMapper;
        }

        public MatchUpdateResult Map(MatchResultResponse newPlayerRating)
        {
            if (newPlayerRating == null)
            {
                throw new ArgumentNullException("newPlayerRating");
            }

            Player updatedPlayer = _playerModelMapper.Map(newPlayerRating.playerResponse);

            MatchResult result = GetMatchResult(newPlayerRating.matchResult);

            // Boards are mapped one to one in list order: an empty list gives no boards, while a
            // null list makes Select throw ArgumentNullException.
            List<PlayerChestBoard> playerChestBoards =
                newPlayerRating.playerChestBoards.Select(chestResponse =>
                    _playerChestBoardResponseToPlayerChestBoardMapper.Map(chestResponse)).ToList();

            return new MatchUpdateResult(updatedPlayer, CreateRatingScore(newPlayerRating, result),
                playerChestBoards);
        }

        /// <summary>
        /// The four Elo numbers are copied as sent, with no sign or range check on the differences.
        /// </summary>
        private RatingScore CreateRatingScore(MatchResultResponse matchResultResponse, MatchResult result)
        {
            return new RatingScore(matchResultResponse.playerEloRating, matchResultResponse.opponentEloRating,
                matchResultResponse.playerEloRatingDifference, matchResultResponse.opponentEloRatingDifference, result);
        }

        private MatchResult GetMatchResult(string matchResult)
        {
            // Matching is exact and case-sensitive: "WIN" gives Win, but "Win" or a null string
            // falls to default and throws.
            switch (matchResult)
            {
                case "WIN":
                    return MatchResult.Win;
                case "LOSE":
                    return MatchResult.Lose;
                case "DRAW":
                    return MatchResult.Draw;
                default:
                    throw new InvalidEnumArgumentException(string.Format("Invalid MatchResult: {0}", matchResult));
            }
        }
    }
}
