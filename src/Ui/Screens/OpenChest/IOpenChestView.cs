/*
 * Chest opening dialog: sets the chest type and the reward cards or coins, plays the idle, open
 * and card-eject animations, animates each reward card by index, and closes or shows the
 * tutorial-finished popup.
 */
using Assets.Scripts.Ui.Base;
using Domain.Model.Chest;

namespace Ui.Screens.OpenChest
{
    public interface IOpenChestView : BaseViewContract
    {
        void CloseDialog();
        void ShowTutorialFinishedPopup();
        void SetRewardCardsData(ChestReward data);
        void SetRewardCoinsData(int coins);
        void PlayChestIdleAnimation();
        void PlayChestOpenAnimation();
        void PlayChestEjectCardAnimation();
        void AnimateRewardCard(int cardIndex);
        void HideCards();
        void SetChestType(ChestType infoChestType);
        void OpenChestBought(ChestType chestType, ChestReward chestReward);
    }
}
