/*
 * Reply to buying a chest: the reward plus the updated unit collection.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class ChestPurchaseRewardResponse
    {
        public ChestRewardResponse chestReward;
        public PlayerUnitCollectionResponse playerUnitCollection;
    }
}
