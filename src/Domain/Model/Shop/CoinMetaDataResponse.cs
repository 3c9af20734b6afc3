/*
 * Coin product metadata holding a single integer amount.
 */
using System;
namespace Domain.Model.Shop
{
    [Serializable]
    public class CoinMetaDataResponse
    {
        public int amount;
    }
}
