/*
 * Checks two domain rules without running the host: when a unit may be upgraded, and whether a
 * swapped-in or replaced unit is the one the deck hands the battle. One helper builds every unit
 * with the same upgrade goals, so the cases differ only in level, copies and the upgradeable flag.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Domain.Model;
using Xunit;

namespace Tests.Deck
{
    public class DeckRulesTest
    {
        /// <summary>
        /// A factor of 1 on both stats, shared by the upgrade goals and the unit, so that no stats
        /// are scaled.
        /// </summary>
        private static readonly UnitStatMultiplier Plain = new UnitStatMultiplier(1f, 1f);

        /// <summary>
        /// The code also serves as the unit's name. As the first fact shows, 20 coins and 2 copies
        /// are the upgrade threshold set here.
        /// </summary>
        private static Unit Unit(string code, int level, int copies, bool upgradeable = true)
        {
            var definition = new UnitDefinition(code, code, 1, new UnitStatsBuilder().Build(), RarityType.Normal);
            var goals = new UnitUpgradeDefinition(level, RarityType.Normal, 20, 2, 5, upgradeable, Plain);
            return new Unit(definition, level, copies, goals, Plain);
        }

        [Fact]
        public void AnUpgradeNeedsTheCopiesTheCoinsAndALevelBelowTheCap()
        {
            // With 2 copies, 20 coins is exactly enough and 19 is one short. With 1 copy, even 100
            // coins fail.
            Assert.True(Unit("GRD", 1, 2).CanUpgrade(20));
            Assert.False(Unit("GRD", 1, 2).CanUpgrade(19));
            Assert.False(Unit("GRD", 1, 1).CanUpgrade(100));
            // Built at level 3 and not upgradeable, it reports max level, so ample copies and
            // coins still refuse the upgrade.
            var top = Unit("GRD", 3, 10, false);
            Assert.True(top.HasMaxLevel());
            Assert.False(top.CanUpgrade(100));
        }

        [Fact]
        public void ASwappedInOrUpgradedUnitIsWhatTheDeckHandsTheBattle()
        {
            var sol = Unit("SOL", 1, 0);
            var arc = Unit("ARC", 1, 0);
            var collection = new PlayerUnitCollection(new Assets.Scripts.Domain.Model.Deck(new[] { new UnitSlot(0, sol), new UnitSlot(1, arc) }),
                new UnitCollection(new List<IUnit> { sol, arc, Unit("GRD", 1, 2) }));

            // Slot 1 takes GRD from the collection, and then a new level-2 GRD object replaces the
            // collection's entry. The asserts need that very instance in both the deck and the
            // collection.
            collection.ChangeDeckUnit(1, "GRD");
            var upgraded = Unit("GRD", 2, 0);
            collection.ChangeCollectionUnit(upgraded);

            Assert.Equal(new[] { "SOL", "GRD" }, collection.GetDeck().GetUnitsCodes());
            Assert.Same(upgraded, collection.GetDeck().GetUnits()[1]);
            Assert.Same(upgraded, collection.GetUnitCollection().GetUnit("GRD"));
        }
    }
}
