using Ui.Models;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Components.PopUp
{
    /// <summary>
    /// Details of a chest before it is bought: its arena, the coins and cards it holds, the epic
    /// and rare cards it guarantees, and its price.
    /// </summary>
    public class ShopChestPopupView : ShopPopupView
    {
        public Text Title;
        public Text Arena;
        public Text Coins;
        public Text Cards;
        public Text EpicCards;
        public Text RareCards;

        /// <summary>
        /// A rarity with no guaranteed card is hidden.
        /// </summary>
        public void SetData(ChestProductDataModel product)
        {
            Title.text = product.Title;
            Arena.text = product.Arena.ToString();
            Coins.text = product.MinCoins + "-" + product.MaxCoins;
            Cards.text = product.CardsAmount.ToString();
            EpicCards.text = product.EpicCards.ToString();
            EpicCards.gameObject.SetActive(product.EpicCards > 0);
            RareCards.text = product.RareCards.ToString();
            RareCards.gameObject.SetActive(product.RareCards > 0);
            SetCost(product.ProductId, product.Price, product.CostType, product.BuyEnable);
        }
    }
}
