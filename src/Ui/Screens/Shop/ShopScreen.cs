/*
 * Builds the shop UI. On Start it maps item codes to inspector assets, creates the coin and chest
 * popups hidden under this screen, then builds a ShopPresenter from application services and
 * attaches to it. The presenter fills the chest, coin and special-offer sections through
 * ShowProducts, which instantiates one prefab per product and routes its info request back to the
 * presenter. A purchase raised by either popup goes through OnBuyProduct, which checks CanBuy,
 * starts the purchase and greys the buy buttons until EnableBuyButtons is called. The reward
 * methods then hide the popup and show the result.
 */
using System.Collections.Generic;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Utils.Log;
using Ui.Models;
using Ui.Screens.OpenChest;
using Ui.Widgets.Shop;
using UnityEngine;
using Assets.Scripts.Ui.Components.PopUp;

namespace Ui.Screens.Shop
{
    public class ShopScreen : BaseUIScreen<IShopView>, IShopView
    {
        /// <summary>
        /// Localization key for the modal text shown when CanBuy refuses a purchase.
        /// </summary>
        private const string TidNotEnoughMoney = "TID_no_coins";

        /// <summary>
        /// Resources paths for the product holder prefabs. Chests and coins share the single
        /// layout; special offers use the double one.
        /// </summary>
        private const string ShopSingleItemDefaultPrefab = "UI/Views/Shop/SingleItemDefault";
        private const string ShopDoubleItemDefaultPrefab = "UI/Views/Shop/DoubleItemDefault";

        /// <summary>
        /// Names of the child objects, under each section holder, that receive the instantiated
        /// product views.
        /// </summary>
        private const string ChestsSlots = "ChestSlots";
        private const string CoinsSlots = "CoinSlots";
        private const string SpecialOfferSlots = "SpecialOfferSlot";

        /// <summary>
        /// Resources paths of the two popup prefabs loaded in InitializePopups.
        /// </summary>
        private const string ShopCoinsPopup = "UI/Screens/ShopCoinsPopup";
        private const string ShopItemPopup = "UI/Screens/ShopItemPoPup";

        /// <summary>
        /// Section roots. ShowProducts activates SpecialOfferHolder, ChestsHolder or CoinsHolder
        /// only when it receives at least one product for it.
        /// </summary>
        public GameObject StarterPackHolder;
        public GameObject SpecialOfferHolder;
        public GameObject ChestsHolder;
        public GameObject CoinsHolder;

        /// <summary>
        /// Filled in the inspector. Each Code must be unique, because InitializeSprites adds them
        /// with Dictionary.Add, which throws on a duplicate key.
        /// </summary>
        public ItemSprite[] ItemSprites;

        private ShopPresenter _presenter;
        /// <summary>
        /// Built once in Start and handed to every product view so it can look up its asset by
        /// code.
        /// </summary>
        private Dictionary<string, GameObject> _itemAssetByItemId;

        private ShopChestPopupView _chestPopup;
        private ShopCoinsPopupView _coinsPopup;

        public delegate void ShowProductHandler(string productId);

        public delegate void BuyProductHandler(string productId);

        protected void Start()
        {
            // Sprites and popups are set up before the presenter is attached, so they already
            // exist if the presenter calls back into this view while attaching.
            base.Start();
            InitializeSprites();
            InitializePopups();

            var applicationComponent = ApplicationContext.Get().GetApplicationComponent();

            _presenter = new ShopPresenter(applicationComponent.GetShopService(), applicationComponent.GetChestService(), applicationComponent.GetLocalizationManager(), applicationComponent.GetPlayerRepository(), applicationComponent.GetArenaRepository());
            _presenter.AttachView(this);
        }

        private void InitializePopups()
        {
            _coinsPopup = InstantiateAndInitialize<ShopCoinsPopupView>(ShopCoinsPopup);
            _coinsPopup.OnBuyProduct += OnBuyProduct;

            _chestPopup = InstantiateAndInitialize<ShopChestPopupView>(ShopItemPopup);
            _chestPopup.OnBuyProduct += OnBuyProduct;
        }

        /// <summary>
        /// Loads the prefab from Resources and clones it. The clone is deactivated and parented
        /// under this screen without keeping its world position, so it takes the screen's local
        /// layout and stays hidden until Show is called.
        /// </summary>
        private T InstantiateAndInitialize<T>(string path) where T : MonoBehaviour
        {
            var prefab = Resources.Load<T>(path);
            var popup = Instantiate(prefab);

            popup.gameObject.SetActive(false);
            popup.gameObject.transform.SetParent(transform, false);
            return popup;
        }

        private void OnBuyProduct(string productId)
        {
            // Affordability is checked again at purchase time, because the cost colours set in
            // ShowProducts reflect only the state when the products were drawn.
            if (_presenter.CanBuy(productId))
            {
                _presenter.BuyProduct(productId);
                // After a purchase starts, the buy buttons on both popups stay greyed until
                // EnableBuyButtons restores them.
                DisableBuyButtons();
            }
            else
            {
                UiManager.ShowModalText(TidNotEnoughMoney);
            }
        }

        private void InitializeSprites()
        {
            // Rebuilt from scratch, so the dictionary holds exactly the entries of ItemSprites.
            _itemAssetByItemId = new Dictionary<string, GameObject>();

            foreach (var itemSprite in ItemSprites)
            {
                _itemAssetByItemId.Add(itemSprite.Code, itemSprite.Asset);
            }
        }

        public void ShowChestProducts(List<ShopProductModel> products)
        {
            ShowProducts<ShopSingleItemView>(products, ShopSingleItemDefaultPrefab, ChestsSlots, ChestsHolder);
        }

        public void ShowCoinProducts(List<ShopProductModel> products)
        {
            ShowProducts<ShopSingleItemView>(products, ShopSingleItemDefaultPrefab, CoinsSlots, CoinsHolder);
        }

        public void ShowSpecialOfferProducts(List<ShopProductModel> products)
        {
            ShowProducts<ShopDoubleItemView>(products, ShopDoubleItemDefaultPrefab, SpecialOfferSlots, SpecialOfferHolder);
        }

        public void ShowCoinsPopup(CoinProductDataModel product)
        {
            _coinsPopup.SetData(product);
            _coinsPopup.Show();
        }

        public void ShowChestPopup(ChestProductDataModel product)
        {
            _chestPopup.SetData(product);
            _chestPopup.Show();
        }

        /// <summary>
        /// Leaves the shop for the chest-opening screen. It hides the top bar, dock and popup,
        /// closes the screen registered as ShopScreen2, then tells the newly shown OpenChestScreen
        /// component which chest type and reward to play.
        /// </summary>
        public void ShowChestReward(ChestRewardDataModel chestRewardDataModel)
        {
            UiManager.HideTopBar();
            UiManager.HideDock();
            _chestPopup.Hide();
            UiManager.CloseScreen("ShopScreen2");
            var openChestScreen = UiManager.ShowScreen("OpenChestScreen");
            var openChest = openChestScreen.GetLoadedGameObject().GetComponent<OpenChestScreen>();
            openChest.OpenChestBought(chestRewardDataModel.ChestType, chestRewardDataModel.ChestReward);
        }

        public void ShowCoinReward(CoinRewardDataModel coinRewardDataModel)
        {
            // Passes both the old and new coin totals to the top bar, then closes the coin popup.
            UiManager.ShowAddCoinInTopBar(coinRewardDataModel.OldPlayerCoin, coinRewardDataModel.NewPlayerCoin);
            _coinsPopup.Hide();
        }

        public void EnableBuyButtons()
        {
            // Re-enables the buy colour on both popups, whichever one started the purchase.
            _coinsPopup.SetBuyButtonColor(true);
            _chestPopup.SetBuyButtonColor(true);
        }

        private void DisableBuyButtons()
        {
            _coinsPopup.SetBuyButtonColor(false);
            _chestPopup.SetBuyButtonColor(false);
        }

        private void ShowProducts<T>(List<ShopProductModel> products, string productHolderPrefab, string slotsChildName, GameObject container)
        where T : IShopItemView
        {
            foreach (var product in products)
            {
                // One holder is loaded and instantiated per product and placed under the named
                // slot child of the section.
                var productContainer = Resources.Load<MonoBehaviour>(productHolderPrefab);
                var productHolder = Instantiate(productContainer);
                // Transform.FindChild looks up a direct child by name. Passing false keeps the
                // prefab's local layout instead of its world position.
                productHolder.gameObject.transform.SetParent(container.transform.FindChild(slotsChildName), false);

                var item = productHolder.GetComponent<T>();
                item.SetProduct(product, _itemAssetByItemId);

                var canBuy = _presenter.CanBuy(product.ProductId);
                item.SetEnableCostColor(canBuy);

                // Each item's info request is forwarded to the presenter's ShowInfo with the
                // product id.
                item.OnShowProduct += (productId) => _presenter.ShowInfo(productId);
            }

            // An empty list leaves the section's active state as it was.
            if (products.Count > 0)
            {
                container.SetActive(true);
            }
        }

        private void OnDestroy()
        {
            // Detaches so the presenter no longer refers to a destroyed view.
            _presenter.DetachView();
        }
        /// <summary>
        /// Serializable so Unity can show and fill the ItemSprites array in the inspector. Code is
        /// the lookup key, and Asset is the object handed to product views.
        /// </summary>
        [System.Serializable]
        public struct ItemSprite
        {
            public string Code;
            public GameObject Asset;

        }
    }

}
