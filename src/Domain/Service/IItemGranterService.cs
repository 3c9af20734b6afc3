using Domain.Model.Chest;
using Domain.Model.Shop;

namespace Domain.Service
{
    /// <summary>
    /// Hands the player what an opened chest or a purchase gave.
    /// </summary>
    public interface IItemGranterService
    {
        void GrantChest(ChestOpenReward chestOpenReward);

        void GrantRewardWhenBuy(PurchaseResult purchaseResult);
    }
}
