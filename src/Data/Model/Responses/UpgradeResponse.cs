/*
 * Upgrade reply: the unit before and after, the XP earned, the cost and the resulting progress.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class UpgradeResponse
	{
        public PlayerUnitResponse oldUnitResponse;
        public PlayerUnitResponse newUnitResponse;
        public int earnedXp;
        public int upgradeCost;
		public PlayerProgressResponse resultingPlayerProgressResponse;
    }
}
