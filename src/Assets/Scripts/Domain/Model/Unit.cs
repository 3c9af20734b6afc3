/*
 * Represents an owned unit: its definition, level, copies and next upgrade goals. Its stats wrap
 * the definition's base stats in a UnitMultipliedStats with the given multiplier, and CanUpgrade
 * combines HasMaxLevel with the copy and coin thresholds from NextUpgradeGoals.
 */
using Domain.Model;
using DeterministicSimulation;

namespace Assets.Scripts.Domain.Model
{
    public class Unit : IUnit
    {
        private readonly UnitDefinition _unitDefinition;
        private readonly IUnitStats _unitStats;

        public Unit(UnitDefinition unitDefinition, int level, int copies, UnitUpgradeDefinition nextUpgradeGoals, UnitStatMultiplier unitStatMultiplier)
        {
            UnitDefinition = unitDefinition;
            // UnitDefinition must already be assigned here, because the stats are built from
            // UnitDefinition.Stats; UnitMultipliedStats throws ArgumentNullException if that or
            // the multiplier is null.
            _unitStats = new UnitMultipliedStats(UnitDefinition.Stats, unitStatMultiplier);
            Level = level;
            Copies = copies;
            NextUpgradeGoals = nextUpgradeGoals;
            UnitStatMultiplier = unitStatMultiplier;
        }

        public UnitDefinition UnitDefinition
        {
            get; private set;
        }

        public int Level
        {
            get; private set;
        }

        public int Copies
        {
            get; private set;
        }

        public UnitStatMultiplier UnitStatMultiplier
        {
            get; private set;
        }

        public UnitUpgradeDefinition NextUpgradeGoals
        {
            get; private set;
        }

        public int UpgradeCopiesCost => NextUpgradeGoals.CopiesRequired;

        public int UpgradeCoinsCost => NextUpgradeGoals.CoinsRequired;

        public string GetName()
        {
            return UnitDefinition.Name;
        }

        public string GetCode()
        {
            return UnitDefinition.Code;
        }

        public bool CanUpgrade(int playerCoins)
        {
            // Max-level units are rejected first, whatever they hold. Otherwise both thresholds
            // are inclusive: with a goal of 10 copies and 1000 coins, 10 copies and 1000 coins
            // pass, but 999 coins fail.
            return !HasMaxLevel() &&
                Copies >= NextUpgradeGoals.CopiesRequired &&
                !(playerCoins < NextUpgradeGoals.CoinsRequired);
        }

        public bool HasMaxLevel()
        {
            return !NextUpgradeGoals.Upgradeable;
        }

        public IUnitStats GetStats()
        {
            return this._unitStats;
        }
    }
}
