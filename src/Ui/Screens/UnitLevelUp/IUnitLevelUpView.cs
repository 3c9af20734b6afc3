/*
 * Unit level-up dialog: portrait, name, level, cost, damage and health before and added, copy
 * progress toward the upgrade cost, full-bar, max-level and hint signs, and navigation back or on
 * to player level-up.
 */
using Assets.Scripts.Ui.Base;
using Domain.Model;

namespace Ui.Screens.UnitLevelUp
{
    public interface IUnitLevelUpView : BaseViewContract
    {
        void CloseDialog();
        void GoToPreviousScreen();
        void GoToPlayerLevelUpScreen(PlayerLevelUpInfo playerLevelUp);
        void ShowUnitPortrait(string code);
        void SetLevel(int level);
        void SetCost(int cost);
        void SetPreviousDamage(int previousDamage);
        void SetAddedDamage(int addedDamage);
        void SetPreviousHealth(int previousHealth);
        void SetAddedHealth(int addedHealth);
        void SetUpgradeProgress(int currentCopies, int upgradeCost);
        void SetName(string name);
        void ShowFullBarSign();
        void SetMaxLevelReached();
        void ShowProgressBarSign();
        void ShowLevelUpHint();
    }
}
