/*
 * Serializable identity of one battle participant: id, display name and player type.
 */
using System;

namespace Assets.Scripts.Game.Battle.Data
{
    [Serializable]
    public class BattlePlayerData
    {
        public string Id;
        public string Name;
        public PlayerType PlayerType;
    }
}
