/*
 * Shop screen: lists chest, coin and special-offer products, opens purchase popups, shows chest or
 * coin rewards and re-enables the buy buttons. Product sections take lists of ShopProductModel,
 * while popups and rewards each take their own data model.
 */
using Assets.Scripts.Ui.Base;
using System.Collections.Generic;
using Ui.Models;

namespace Ui.Screens.Shop
{
    public interface IShopView : BaseViewContract
    {
        void ShowChestProducts(List<ShopProductModel> products);
        void ShowCoinProducts(List<ShopProductModel> products);
        void ShowSpecialOfferProducts(List<ShopProductModel> products);
        void ShowCoinsPopup(CoinProductDataModel product);
        void ShowChestPopup(ChestProductDataModel product);
        void ShowChestReward(ChestRewardDataModel chestRewardDataModel);
        void ShowCoinReward(CoinRewardDataModel coinRewardDataModel);
        void EnableBuyButtons();
    }
}
