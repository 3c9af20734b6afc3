/*
 * Records the outcome of a unit upgrade: the unit before and after, the XP earned, the upgrade
 * cost, and the player progress on both sides, from which HasPlayerLeveledUp is derived.
 */
namespace Domain.Model
{
    public class UnitUpgradeResult
    {
        public UnitUpgradeResult(IUnit oldUnit, IUnit newUnit, int earnedXp, int upgradeCost,
            Assets.Scripts.Domain.Model.PlayerProgress previousPlayerProgress,
            Assets.Scripts.Domain.Model.PlayerProgress resultingPlayerProgress)
        {
            OldUnit = oldUnit;
            NewUnit = newUnit;
            EarnedXp = earnedXp;
            UpgradeCost = upgradeCost;
            PreviousPlayerProgress = previousPlayerProgress;
            ResultingPlayerProgress = resultingPlayerProgress;
        }

        public IUnit OldUnit { get; private set; }

        public IUnit NewUnit { get; private set; }

        public int EarnedXp { get; private set; }

        public int UpgradeCost { get; private set; }

        public Assets.Scripts.Domain.Model.PlayerProgress PreviousPlayerProgress { get; private set; }

        public Assets.Scripts.Domain.Model.PlayerProgress ResultingPlayerProgress { get; private set; }

        public bool HasPlayerLeveledUp()
        {
            // The comparison is strictly greater: going from level 3 to 4 returns true, and
            // staying at 3 returns false. Both progress objects must be non-null.
            return ResultingPlayerProgress.Level > PreviousPlayerProgress.Level;
        }
    }
}
