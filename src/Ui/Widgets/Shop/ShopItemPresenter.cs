using Domain.Model.Shop;
using Ui.Models;

namespace Ui.Widgets.Shop
{
    /// <summary>
    /// Fills a shop card from its product: the items, their names and amounts, and the price in
    /// coins or in the store's money.
    /// </summary>
    public class ShopItemPresenter
    {
        private readonly ShopProductModel _shopProduct;

        public ShopItemPresenter(ShopProductModel shopProduct)
        {
            _shopProduct = shopProduct;
        }

        /// <summary>
        /// The card shows the product's first item; only coins show an amount, with the coin icon
        /// beside it.
        /// </summary>
        public void AttachView(IShopSingleItemView view)
        {
            ShopItemModel item = _shopProduct.Items[0];
            view.ShowItem(item.Code);
            view.SetTitle(item.Name);
            if (item.Type == ProductItemType.Coin)
            {
                view.ShowItemAmount(item.Amount);
                view.SetEnableBodyCurrencyIcon();
            }
            else
            {
                view.HideItemAmount();
            }

            if (_shopProduct.CostType == CostType.Currency)
            {
                view.ShowCoinsCost(_shopProduct.Cost);
                view.SetEnableButtonCurrencyIcon();
            }
            else
            {
                view.ShowMoneyCost(_shopProduct.Cost);
            }
        }

        /// <summary>
        /// The offer shows its first two items side by side.
        /// </summary>
        public void AttachView(IShopDoubleItemView view)
        {
            ShopItemModel left = _shopProduct.Items[0];
            ShopItemModel right = _shopProduct.Items[1];
            view.ShowLeftItem(left.Code);
            view.ShowRightItem(right.Code);
            view.ShowLeftItemAmount(left.Amount);
            view.ShowRightItemAmount(right.Amount);
            view.SetLeftItemName(left.Name);
            view.SetRightItemName(right.Name);
            if (_shopProduct.CostType == CostType.Currency)
            {
                view.ShowCoinsCost(_shopProduct.Cost);
            }
            else
            {
                view.ShowMoneyCost(_shopProduct.Cost);
            }
        }
    }
}
