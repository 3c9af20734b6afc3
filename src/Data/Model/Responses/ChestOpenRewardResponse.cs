/*
 * Reply to opening a chest: the reward, the updated chest boards and the updated unit collection.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class ChestOpenRewardResponse
    {
        public ChestRewardResponse chestRewardResponse;
        public PlayerChestBoardsResponses chestBoardResponse;
        public PlayerUnitCollectionResponse playerUnitCollectionResponse;
    }
}
