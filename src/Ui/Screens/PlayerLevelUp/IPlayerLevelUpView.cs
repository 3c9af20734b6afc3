/*
 * Player level-up dialog showing hero, level, experience against required experience, health with
 * its added amount, and a hint.
 */
using Assets.Scripts.Ui.Base;
using Domain.Model;

namespace Ui.Screens.PlayerLevelUp
{
    public interface IPlayerLevelUpView : BaseViewContract
    {
        void SetHero(string hero);
        void SetLevel(int level);
        void SetExperience(int currentExperience, int requiredExperience);
        void SetHealth(int health);
        void SetAddedHealth(int addedHealth);
        void CloseDialog();

        void ShowLevelUpHint();
    }
}
