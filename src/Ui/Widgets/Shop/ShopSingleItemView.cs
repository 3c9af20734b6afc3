/*
 * Displays one shop product card and serves as the view attached to a ShopItemPresenter. The owner
 * calls SetProduct first. Start then builds the presenter from that product, wires the buy button
 * to raise OnShowProduct with the product id, and colors the card from the HolderColors entry
 * whose Code equals that id. The other public methods each update one part of the card: title,
 * cost, amount, currency icons or the item model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ui.Models;
using Ui.Screens.Shop;
using UnityEngine;
using Utils;
using UnityEngine.UI;

namespace Ui.Widgets.Shop
{
    public class ShopSingleItemView : MonoBehaviour, IShopSingleItemView, IShopItemView
    {
        private ShopProductModel _shopProduct;

        /// <summary>
        /// Starts with an empty handler, so Invoke works even with no subscribers.
        /// </summary>
        public event ShopScreen.ShowProductHandler OnShowProduct = delegate(string a)
        {
        };

        public Text Title;
        public Text Cost;
        public Text Amount;
        public GameObject ItemHolder;
        public Button BuyButton;
        public Image ButtonCurrencyIcon;
        public Image BodyCurrencyIcon;

        public List<HolderColor> HolderColors;
        public HolderColor DefaultColor;

        public Image BackColor;
        public Image BackShadow;
        public Image ShinyDown;
        public Image ShinyUp;
        public Image HexagonLeft;
        public Image HexagonCenter;
        public Image HexagonRight;

        private Dictionary<string, GameObject> _itemAssets;

        private GameObject _asset;

        void Start()
        {
            var presenter = new ShopItemPresenter(_shopProduct);
            presenter.AttachView(this);

            // The lambda reads _shopProduct at click time, so a later SetProduct changes the id
            // that is sent.
            BuyButton.onClick.AddListener(() => { OnShowProduct.Invoke(_shopProduct.ProductId); });

            SetHolderColors();
        }

        private void SetHolderColors()
        {
            // Falls back to DefaultColor when no entry matches. Codes must be unique, since Single
            // throws when two entries match.
            var holderColor =
                (from color in HolderColors where color.Code == _shopProduct.ProductId select color)
                    .DefaultIfEmpty(DefaultColor).Single();

            BackColor.color = holderColor.Color1;
            BackShadow.color = holderColor.Color2;

            // Both shine layers take the shadow color, Color2.
            ShinyDown.color = BackShadow.color;
            ShinyUp.color = BackShadow.color;

            HexagonLeft.color = HexagonRight.color = HexagonCenter.color = holderColor.Color3;
        }

        public void SetProduct(ShopProductModel shopProduct, Dictionary<string, GameObject> itemAssets)
        {
            _shopProduct = shopProduct;
            _itemAssets = itemAssets;
        }

        public void ShowItem(string code)
        {
            // Unknown codes show nothing and leave any existing model in place.
            if (!_itemAssets.ContainsKey(code))
            {
                return;
            }

            // The model is instantiated once; later calls, even with another code, only reparent
            // that first instance.
            if (_asset == null)
            {
                _asset = Instantiate(_itemAssets[code]);
            }

            // Passing false keeps the prefab's local position, rotation and scale relative to
            // ItemHolder.
            _asset.transform.SetParent(ItemHolder.transform, false);
        }

        public void ShowCoinsCost(string cost)
        {
            Cost.text = cost;
        }

        public void ShowItemAmount(int amount)
        {
            Amount.text = amount + "";
            Amount.gameObject.SetActive(true);
        }

        public void HideItemAmount()
        {
            Amount.gameObject.SetActive(false);
        }

        public void ShowMoneyCost(string shopProductCost)
        {
            Cost.text = shopProductCost;
        }

        public void SetTitle(string itemName)
        {
            Title.text = itemName;
        }

        public void SetEnableButtonCurrencyIcon()
        {
            ButtonCurrencyIcon.gameObject.SetActive(true);
        }

        public void SetEnableBodyCurrencyIcon()
        {
            BodyCurrencyIcon.gameObject.SetActive(true);
        }

        public void SetEnableCostColor(bool isEnable)
        {
            Color disabledButton = new Color(0.48f, 0.49f, 0.57f);
            // Disabled cost text uses the shared disabled shop color, and the buy button's image
            // takes the disabledButton tint.
            Cost.color = isEnable ? Color.white : Colors.DisabledShopItemTextColor;

            if (!isEnable)
            {
                BuyButton.GetComponent<Image>().color = disabledButton;
            }
        }
    }

    /// <summary>
    /// Inspector-set palette for one product code: Color1 fills the back, Color2 the shadow and
    /// both shine layers, and Color3 the three hexagons.
    /// </summary>
    [Serializable]
    public class HolderColor
    {
        public string Code;
        public Color Color1;
        public Color Color2;
        public Color Color3;
    }
}
