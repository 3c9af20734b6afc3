/*
 * Matchmaking reply: the multiplayer server URL, the match id, and both players' data.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class MatchmakingResponse
    {
        public string multiplayerServerUrl;
        public string matchId;
        public MatchmakingPlayerResponse matchmakingPlayer;
        public MatchmakingPlayerResponse matchmakingOpponent;
    }
}
