/*
 * Chest reward: per-unit card rewards, coins, and the total card count.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class ChestRewardResponse
    {
        public List<UnitRewardResponse> unitRewardResponses;
        public int coins;
        public int totalCards;
    }
}
