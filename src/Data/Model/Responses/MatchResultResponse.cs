/*
 * Match end payload with the updated player, the result string, both Elo ratings and their
 * differences, and the chest boards.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class MatchResultResponse
    {
        public PlayerResponse playerResponse;
        /// <summary>
        /// Must be exactly WIN, LOSE or DRAW; the match result mapper throws on any other value.
        /// </summary>
        public string matchResult;
        public int playerEloRatingDifference;
        public int opponentEloRatingDifference;
        public int playerEloRating;
        public int opponentEloRating;
        public List<PlayerChestBoardsResponses> playerChestBoards;
    }
}
