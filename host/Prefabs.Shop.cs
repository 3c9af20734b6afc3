// The host's placeholder prefab table, shop part: the shop screen, its product cards and its two
// detail pop-ups.
using System.Collections.Generic;
using Assets.Scripts.Ui.Components.PopUp;
using Ui.Screens.Shop;
using Ui.Widgets.Shop;
using UnityEngine.UI;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// ShopScreen2 with its section holders and the slots the cards go in; each card's price
        /// sits on its buy button.
        /// </summary>
        static partial void RegisterShop()
        {
            var shop = Ui(ScreensPath + "ShopScreen2", typeof(ShopScreen));
            shop.GetComponent<ShopScreen>().ItemSprites = new ShopScreen.ItemSprite[0];
            Child(shop, "ChestsHolder/ChestSlots");
            Child(shop, "CoinsHolder/CoinSlots");
            Child(shop, "SpecialOfferHolder/SpecialOfferSlot");

            var single = Ui("UI/Views/Shop/SingleItemDefault");
            var price = Child(single, "BuyButton/Cost", typeof(Text)).GetComponent<Text>();
            Child(single, "BuyButton", typeof(Image), typeof(Button));
            var singleView = single.AddComponent<ShopSingleItemView>();
            singleView.Cost = price;
            singleView.HolderColors = new List<HolderColor>();
            singleView.DefaultColor = new HolderColor();

            Ui("UI/Views/Shop/DoubleItemDefault", typeof(ShopDoubleItemView));

            Popup<ShopCoinsPopupView>(ScreensPath + "ShopCoinsPopup");
            Popup<ShopChestPopupView>(ScreensPath + "ShopItemPoPup");
        }

        private static void Popup<T>(string path) where T : ShopPopupView
        {
            var popup = Ui(path);
            Child(popup, "BuyButton", typeof(Image), typeof(Button));
            popup.AddComponent<T>();
        }
    }
}
