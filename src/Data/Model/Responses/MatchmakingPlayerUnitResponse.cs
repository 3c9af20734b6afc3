/*
 * Matchmaking unit entry pairing a unit code with its level.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class MatchmakingPlayerUnitResponse
    {
        public string code;
        public int level;
    }
}
