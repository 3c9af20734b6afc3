/*
 * Chest definition payload and the nested range, guarantee and chance types it uses.
 */
using System;
using System.Collections.Generic;

namespace Data.Model.Responses
{
    [Serializable]
    public class ChestDefinitionResponse
	{
        /// <summary>
        /// The soft currency range gives a min and max coin amount, and the unit count applies
        /// alongside the guarantee and chance lists.
        /// </summary>
        public string type;
        public int arena;
        public CurrencyRangeResponse softCurrencyRange;
        public int units;
        /// <summary>
        /// Guaranteed units give a count for each rarity, and chance units give a percentage for
        /// each rarity.
        /// </summary>
        public List<ChestGuaranteeResponse> guaranteedUnits;
        public List<ChestChanceResponse> chanceUnits;
    }

    [Serializable]
    public class CurrencyRangeResponse
    {
        public int minCurrency;
        public int maxCurrency;
    }


    [Serializable]
    public class ChestGuaranteeResponse
	{
        public string rarity;
        public int quantity;
	}

    [Serializable]
    public class ChestChanceResponse
    {
        public string rarity;
        public int percentage;
    }

}
