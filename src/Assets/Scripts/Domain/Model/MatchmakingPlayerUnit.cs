/*
 * Pairs a unit code with a level for matchmaking. Both values are stored without checks.
 */
using System;

namespace Assets.Scripts.Domain.Model
{
    public class MatchmakingPlayerUnit
    {
        public MatchmakingPlayerUnit(string code, int level)
        {
            Code = code;
            Level = level;
        }

        public String Code { get; private set; }
        public int Level { get; private set; }
    }
}
