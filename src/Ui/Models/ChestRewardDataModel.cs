/*
 * Pairs a chest type with the reward it gave; the private setters fix both values at construction.
 */
using Domain.Model.Chest;

namespace Ui.Models
{
    public class ChestRewardDataModel
    {

        public ChestRewardDataModel(ChestType chestType,ChestReward chestReward)
        {
            ChestReward = chestReward;
            ChestType = chestType;
        }

        public ChestType ChestType { get; private set; }

        public ChestReward ChestReward { get; private set; }
    }
}
