/*
 * Single-item shop tile: item code, title, amount or a hidden amount, coin or money cost as
 * strings, and currency icon toggles on the button or the body.
 */
namespace Ui.Widgets.Shop
{
    public interface IShopSingleItemView
    {
        void ShowItem(string code);
        void ShowCoinsCost(string cost);
        void ShowMoneyCost(string shopProductCost);
        void ShowItemAmount(int amount);
        void SetTitle(string itemName);
        void HideItemAmount();
        void SetEnableButtonCurrencyIcon();
        void SetEnableBodyCurrencyIcon();

    }
}
