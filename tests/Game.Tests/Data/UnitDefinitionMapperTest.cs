/*
 * Checks how UnitDefinitionMapper turns a server unit response, whose features are pairs of a name
 * and a string value, into typed stats.
 */
using Assets.Scripts.Data.Mapper;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using DeterministicSimulation;
using Xunit;

namespace Tests.Data
{
    public class UnitDefinitionMapperTest
    {
        private static UnitFeatureResponse Feature(string name, string value)
        {
            return new UnitFeatureResponse { name = name, value = value };
        }

        [Fact]
        public void ReadsTheServersFeatureStringsWithTheirFallbacks()
        {
            var response = new UnitDefinitionResponse
            {
                name = "Archer",
                code = "ARC",
                unlockAtArena = 2,
                rarity = "rare",
                features = new[]
                {
                    Feature("COST", "3"),
                    Feature("SPEED", "1.5"),
                    Feature("TRANSPORT", "FLYING"),
                    Feature("TARGET", "SOMETHING_ELSE"),
                    Feature("PLACEMENT", "POSITION"),
                    Feature("COST", "4")
                }
            };

            // Expected: "rare" gives Rare; COST appears twice and the later 4 wins; "1.5" gives
            // the fraction 3/2; "FLYING" gives Flying; the unknown TARGET value falls back to
            // Ground.
            UnitDefinition definition = new UnitDefinitionMapper().Map(response);

            Assert.Equal(RarityType.Rare, definition.Rarity);
            Assert.Equal(2, definition.UnlockAtArena);
            Assert.Equal(4, definition.Stats.Cost);
            Assert.Equal(fint.CreateFromFraction(3, 2), definition.Stats.Speed);
            Assert.Equal(UnitTransportType.Flying, definition.Stats.TransportType);
            Assert.Equal(UnitTargetType.Ground, definition.Stats.TargetType);
            Assert.Equal(PlacementType.Position, definition.Stats.PlacementType);
        }
    }
}
