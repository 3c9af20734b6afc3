using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.TopView
{
    /// <summary>
    /// The top bar: experience, coins and level, plus the way to the shop.
    /// </summary>
    public interface ITopBarView : BaseViewContract
    {
        void SetXp(int current, int total);

        void SetSoftCash(int amount);

        void SetLevel(int level);

        void ShowShopScreen();
    }
}
