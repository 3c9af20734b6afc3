/*
 * Serializable battle setup: step rates for the simulation and the players taking part.
 */
using System;

namespace Assets.Scripts.Game.Battle.Data
{
    [Serializable]
    public class BattleInfoData
    {
        public int StepsPerSecond;
        public int StepsPerLockStep;
        public BattlePlayerData[] players;
    }
}
