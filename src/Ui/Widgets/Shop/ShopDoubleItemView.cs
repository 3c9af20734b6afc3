/*
 * Shows a two-item offer card. SetProduct stores the product and a map from item code to prefab,
 * then Start hands the product to a ShopItemPresenter, which calls back into the Show and Set
 * methods to fill in the names, amounts, prefabs and price. Pressing the buy button raises
 * OnShowProduct with the product id instead of buying directly.
 */
using System.Collections.Generic;
using Ui.Models;
using Ui.Screens.Shop;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Ui.Widgets.Shop
{
    /// <summary>
    /// Card for a special offer of two items. SetProduct must be called before Start, which builds
    /// the presenter from the stored product.
    /// </summary>
    public class ShopDoubleItemView : MonoBehaviour, IShopItemView, IShopDoubleItemView
    {
        private ShopProductModel _shopProduct;
        private Dictionary<string, GameObject> _itemAssets;

        /// <summary>
        /// Because the event starts from an empty delegate, Invoke never meets a null event when no
        /// one has subscribed.
        /// </summary>
        public event ShopScreen.ShowProductHandler OnShowProduct = delegate(string a)
        {
        };

        public Text LeftName;
        public Text RightName;
        public Text LeftAmount;
        public Text RightAmount;
        public GameObject LeftItemHolder;
        public GameObject RightItemHolder;
        public Text Cost;
        public Image ButtonCurrencyIcon;
        public Button BuyButton;

        void Start()
        {
            // No reference to the presenter is kept here.
            new ShopItemPresenter(_shopProduct).AttachView(this);
            BuyButton.onClick.AddListener(() => { OnShowProduct.Invoke(_shopProduct.ProductId); });
        }

        public void SetProduct(ShopProductModel shopProduct, Dictionary<string, GameObject> itemAssets)
        {
            _shopProduct = shopProduct;
            _itemAssets = itemAssets;
        }

        public void ShowLeftItem(string code)
        {
            ShowItem(code, LeftItemHolder);
        }

        public void ShowRightItem(string code)
        {
            ShowItem(code, RightItemHolder);
        }

        /// <summary>
        /// Codes not in the asset map are ignored.
        /// </summary>
        private void ShowItem(string code, GameObject holder)
        {
            // This needs SetProduct to have run first, since _itemAssets is null until then.
            if (_itemAssets.ContainsKey(code))
            {
                // A new copy of the prefab is parented with worldPositionStays false, so it takes
                // the holder's local position and scale. Calling this again adds another copy
                // instead of replacing the first one.
                Instantiate(_itemAssets[code]).transform.SetParent(holder.transform, false);
            }
        }

        public void ShowLeftItemAmount(int amount)
        {
            LeftAmount.text = amount.ToString();
        }

        public void ShowRightItemAmount(int amount)
        {
            RightAmount.text = amount.ToString();
        }

        /// <summary>
        /// A price in coins shows the coin icon on the button; a store price does not.
        /// </summary>
        public void ShowCoinsCost(string cost)
        {
            Cost.text = cost;
            ButtonCurrencyIcon.gameObject.SetActive(true);
        }

        public void ShowMoneyCost(string shopProductCost)
        {
            Cost.text = shopProductCost;
            ButtonCurrencyIcon.gameObject.SetActive(false);
        }

        public void SetLeftItemName(string leftItemName)
        {
            LeftName.text = leftItemName;
        }

        public void SetRightItemName(string rightItemName)
        {
            RightName.text = rightItemName;
        }

        public void SetEnableCostColor(bool isEnable)
        {
            // When false, the price text turns to the disabled shop text colour; when true, it
            // goes back to white.
            Cost.color = isEnable ? Color.white : Colors.DisabledShopItemTextColor;
        }
    }
}
