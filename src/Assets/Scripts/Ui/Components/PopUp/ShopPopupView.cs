using Domain.Model.Shop;
using Ui.Screens.Shop;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Assets.Scripts.Ui.Components.PopUp
{
    /// <summary>
    /// What the shop's detail pop-ups share: the price, a buy button that reports the product, and
    /// a close button.
    /// </summary>
    public abstract class ShopPopupView : MonoBehaviour
    {
        public event ShopScreen.BuyProductHandler OnBuyProduct = delegate(string productId)
        {
        };

        public Text Cost;
        public Image CostCurrencyIcon;
        public Button BuyButton;
        public Button CloseButton;

        private string _productId;

        private void Awake()
        {
            BuyButton.onClick.AddListener(() => { OnBuyProduct.Invoke(_productId); });
            CloseButton.onClick.AddListener(Hide);
        }

        /// <summary>
        /// The coin icon shows beside a price in coins, not beside a store price.
        /// </summary>
        protected void SetCost(string productId, string cost, CostType costType, bool buyEnable)
        {
            _productId = productId;
            Cost.text = cost;
            CostCurrencyIcon.gameObject.SetActive(costType == CostType.Currency);
            SetBuyButtonColor(buyEnable);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Only greys the button and its price: a tap still reaches the shop, which answers one it
        /// cannot pay for with a message.
        /// </summary>
        public void SetBuyButtonColor(bool isEnable)
        {
            Cost.color = isEnable ? Color.white : Colors.DisabledShopPopUpTextColor;
            BuyButton.image.color = isEnable ? Color.white : new Color(0.48f, 0.49f, 0.57f);
        }
    }
}
