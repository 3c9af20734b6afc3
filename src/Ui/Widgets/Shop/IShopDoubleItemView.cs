/*
 * Shop tile showing two items side by side, each with a code, amount and name, priced in coins or
 * money as preformatted strings.
 */
using Ui.Models;
namespace Ui.Widgets.Shop
{
    public interface IShopDoubleItemView
    {
        void ShowLeftItem(string code);
        void ShowRightItem(string code);
        void ShowLeftItemAmount(int amount);
        void ShowRightItemAmount(int amount);
        void ShowCoinsCost(string cost);
        void ShowMoneyCost(string shopProductCost);
        void SetLeftItemName(string leftItemName);
        void SetRightItemName(string rightItemName);
    }
}
