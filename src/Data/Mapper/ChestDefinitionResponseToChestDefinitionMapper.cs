/*
 * Turns a chest definition response into a ChestDefinition. The chest type name is parsed into
 * ChestType, the soft currency range becomes a CoinRange, and the guaranteed and chance unit lists
 * are converted entry by entry, with rarity names parsed through EnumParser. The arena number and
 * unit count pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using Domain.Model.Chest;
using Domain.Mapper;

namespace Data.Mapper
{
    public class ChestDefinitionResponseToChestDefinitionMapper : IMapper<ChestDefinitionResponse, ChestDefinition>
    {
        public ChestDefinition Map(ChestDefinitionResponse chestDefinitionResponse)
        {
            if (chestDefinitionResponse == null)
            {
                throw new ArgumentNullException("chestDefinitionResponse");
            }
            
            // Enum.Parse with ignoreCase true accepts any casing of a ChestType member name and
            // throws ArgumentException for a name that matches no member.
            ChestType chestType = (ChestType) Enum.Parse(typeof(ChestType), chestDefinitionResponse.type, true);
            int arena = chestDefinitionResponse.arena;
            // softCurrencyRange is read without a null check, so a response lacking it fails with
            // NullReferenceException when min and max are accessed.
            CurrencyRangeResponse currency = chestDefinitionResponse.softCurrencyRange;
            CoinRange coinRange = new CoinRange(currency.minCurrency, currency.maxCurrency);
            int units = chestDefinitionResponse.units;
            // Both lists go straight into Select, so a null list throws ArgumentNullException,
            // while an empty one yields an empty list.
            List<GuaranteedUnits> guaranteedUnitsList =  ToGuaranteedUnits(chestDefinitionResponse.guaranteedUnits);
            List<ChanceUnits> chanceUnitsList = ToChanceUnits(chestDefinitionResponse.chanceUnits);
            return new ChestDefinition(chestType, arena, coinRange, units, guaranteedUnitsList, chanceUnitsList) ;
        }

        private List<ChanceUnits> ToChanceUnits(List<ChestChanceResponse> chanceUnits)
        {
            // Argument order differs from the guaranteed case: ChanceUnits takes the percentage
            // first and the rarity second, while GuaranteedUnits takes the rarity first.
            return chanceUnits.Select(chanceUnit =>
                new ChanceUnits(chanceUnit.percentage, 
                        EnumParser<RarityType>.EnumParseIgnoreCase(chanceUnit.rarity)))
                .ToList();
        }

        private List<GuaranteedUnits> ToGuaranteedUnits(List<ChestGuaranteeResponse> guaranteedUnits)
        {
            return guaranteedUnits.Select(guaranteedUnit =>
                new GuaranteedUnits(
                EnumParser<RarityType>.EnumParseIgnoreCase(guaranteedUnit.rarity),
                guaranteedUnit.quantity))
                .ToList();
        }
    }
}
