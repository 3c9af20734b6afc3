using Ui.Models;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Components.PopUp
{
    /// <summary>
    /// Details of a coin pack before it is bought: its name, the coins it gives and its price.
    /// </summary>
    public class ShopCoinsPopupView : ShopPopupView
    {
        public Text Title;
        public Text Amount;

        public void SetData(CoinProductDataModel product)
        {
            Title.text = product.Title;
            Amount.text = product.Amount.ToString();
            SetCost(product.ProductId, product.Cost, product.CostType, product.BuyEnable);
        }
    }
}
