/*
 * Matchmaking view of one player: id, name, Elo, units, health, and whether a human is playing.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class MatchmakingPlayerResponse
    {
        public string playerId;
        public string username;
        public int eloRating;
        public List<MatchmakingPlayerUnitResponse> matchmakingPlayerUnits;
        public int health;
        public bool human;
    }
}
