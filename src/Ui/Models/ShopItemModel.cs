/*
 * Immutable description of one item inside a shop product: its code, amount, item type and name.
 */
using Domain.Model.Shop;

namespace Ui.Models {
    public class ShopItemModel
    {
        public readonly string Code;
        public readonly int Amount;
        public readonly ProductItemType Type;
        public readonly string Name;

        public ShopItemModel(string code, int amount , ProductItemType type, string name)
        {
            Code = code;
            Amount = amount;
            Type = type;
            Name = name;
        }
    }
}
