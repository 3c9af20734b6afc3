using Assets.Scripts.Domain.Model;

namespace Domain.Model
{
    /// <summary>
    /// A unit the player owns: its definition, level and copies, and what the next upgrade asks for.
    /// </summary>
    public interface IUnit
    {
        UnitDefinition UnitDefinition { get; }

        int Level { get; }

        int Copies { get; }

        UnitStatMultiplier UnitStatMultiplier { get; }

        UnitUpgradeDefinition NextUpgradeGoals { get; }

        int UpgradeCopiesCost { get; }

        int UpgradeCoinsCost { get; }

        string GetName();

        string GetCode();

        bool CanUpgrade(int playerCoins);

        bool HasMaxLevel();

        IUnitStats GetStats();
    }
}
