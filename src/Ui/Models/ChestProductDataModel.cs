/*
 * Immutable data for one chest offer in the shop: title, arena, coin range, card counts by rarity,
 * price as text, product id, cost type, and whether buying is enabled.
 */
using Domain.Model.Shop;

namespace Ui.Models {
    public class ChestProductDataModel
    {
        public readonly string Title;
        public readonly int Arena;
        public readonly int MinCoins;
        public readonly int MaxCoins;
        public readonly int CardsAmount;
        public readonly int EpicCards;
        public readonly int RareCards;
        /// <summary>
        /// Price is kept as a string, so any formatting is done by whoever builds the model.
        /// </summary>
        public readonly string Price;
        public readonly string ProductId;
        public readonly CostType CostType;
        public readonly bool BuyEnable;

        public ChestProductDataModel(string title, int arena, int minCoins, int maxCoins, int cardsAmount, int epicCards, int rareCards, string price, string productId, CostType costType, bool buyEnable)
        {
            Title = title;
            Arena = arena;
            MinCoins = minCoins;
            MaxCoins = maxCoins;
            CardsAmount = cardsAmount;
            EpicCards = epicCards;
            RareCards = rareCards;
            Price = price;
            ProductId = productId;
            CostType = costType;
            BuyEnable = buyEnable;
        }
    }
}
