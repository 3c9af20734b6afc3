/*
 * One item granted by a product: its code, amount and type, plus type-specific metadata such as
 * ChestMetaData or CoinMetaData.
 */
using System;

namespace Domain.Model.Shop
{
    public class ProductItem
    {
        public readonly string Code;
        public readonly int Amount;
        public readonly ProductItemType Type;
        public readonly IItemMetaData ItemMetaData;

        public ProductItem(string code, int amount, ProductItemType type, IItemMetaData itemMetaData)
        {
            // Code must be non-empty, metadata non-null and amount at least 1; every failure,
            // including null metadata, throws ArgumentException. Type is not checked.
            if (String.IsNullOrEmpty(code))
                throw new ArgumentException(nameof(code));
            if (itemMetaData == null)
                throw new ArgumentException(nameof(itemMetaData));
            if (amount <= 0)
                throw new ArgumentException(nameof(amount));

            Code = code;
            Amount = amount;
            Type = type;
            ItemMetaData = itemMetaData;
        }
    }
}
