/*
 * Bundles the chest reward from a purchase with a player unit collection; both are set once and
 * neither is checked for null.
 */
using Domain.Model.Chest;

namespace Domain.Model.Shop
{
    public class ChestPurchaseReward
    {
        public ChestPurchaseReward(ChestReward chestReward, IPlayerUnitCollection playerUnitCollection)
        {
            ChestReward = chestReward;
            PlayerUnitCollection = playerUnitCollection;
        }

        public ChestReward ChestReward { get; private set; }
        public IPlayerUnitCollection PlayerUnitCollection { get; private set; }
    }
}
