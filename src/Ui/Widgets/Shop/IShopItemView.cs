/*
 * Shop item view that takes a product plus a string-keyed GameObject asset lookup and exposes an
 * OnShowProduct event typed by the shop screen's handler.
 */
using Ui.Screens.Shop;
using System.Collections.Generic;
using Ui.Models;
using UnityEngine;

namespace Ui.Widgets.Shop
{
    public interface IShopItemView
    {
        void SetProduct(ShopProductModel shopProduct, Dictionary<string, GameObject> itemAssets);
        void SetEnableCostColor(bool isEnable);

        event ShopScreen.ShowProductHandler OnShowProduct;
    }
}
