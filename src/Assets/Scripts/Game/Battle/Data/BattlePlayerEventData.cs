/*
 * Serializable record of one player action in a battle: type, step, card, position, lane and user
 * id.
 */
using System;

namespace Assets.Scripts.Game.Battle.Data
{
    [Serializable]
    public class BattlePlayerEventData
    {
        public BattlePlayerEventDataType Type;
        public int Step;
        public string CardName;
        public string Position;
        public int Lane;
        public string UserId;
    }
}
