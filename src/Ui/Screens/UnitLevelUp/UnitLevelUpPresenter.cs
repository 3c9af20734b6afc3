/*
 * Prepares the unit level-up dialog from a UnitUpgradeResult and decides where to go when it
 * closes. SetUnitLevelUpInfo logs the upgrade and the player's new level and XP. It then fills the
 * view with portrait, level, cost, stat gains and copy progress, and remembers whether the player
 * also leveled up. CloseButtonClicked later uses that stored flag and PlayerLevelUpInfo to pick
 * the next screen before closing, so SetUnitLevelUpInfo must run first.
 */
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Ui.Base;
using Domain.Model;
using Garvotor.Tutorial;
using System.Collections.Generic;

namespace Ui.Screens.UnitLevelUp
{
    public class UnitLevelUpPresenter : BasePresenter<IUnitLevelUpView>
    {
        private readonly IEventLogger _eventLogger;
        /// <summary>
        /// Both this field and _playerLevelUpInfo are set at the end of SetUnitLevelUpInfo and read
        /// only by ChangeScreen when the dialog closes.
        /// </summary>
        private bool _hasPlayerLeveledUp;
        private PlayerLevelUpInfo _playerLevelUpInfo;
        private ITutorialManager _tutorialManager;

        public UnitLevelUpPresenter(IEventLogger eventLogger, ITutorialManager tutorialManager)
        {
            _eventLogger = eventLogger;
            _tutorialManager = tutorialManager;
        }

        public void SetUnitLevelUpInfo(UnitUpgradeResult result)
        {
            IUnit unit = result.NewUnit;
            
            LogUnitLevelUp(unit);
            
            PlayerProgress beforePlayerProgress = result.PreviousPlayerProgress;
            PlayerProgress afterPlayerProgress = result.ResultingPlayerProgress;
            
            LogPlayerLevelAndXP(afterPlayerProgress);
            
            IUnitLevelUpView unitLevelUpView = GetView();
            IUnitStats upgradedUnitStats = unit.GetStats();
            IUnitStats previousUnitStats = result.OldUnit.GetStats();
            
            unitLevelUpView.ShowUnitPortrait(unit.GetCode());
            unitLevelUpView.SetLevel(unit.Level);
            unitLevelUpView.SetCost(upgradedUnitStats.Cost);
            unitLevelUpView.SetPreviousDamage(previousUnitStats.Damage);
            // Gains are new minus old stats, so damage going from 10 to 14 shows a previous value
            // of 10 and an added 4.
            unitLevelUpView.SetAddedDamage(upgradedUnitStats.Damage - previousUnitStats.Damage);
            unitLevelUpView.SetPreviousHealth(previousUnitStats.Health);
            unitLevelUpView.SetAddedHealth(upgradedUnitStats.Health - previousUnitStats.Health);
            SetUpgradeProgress(result);
            unitLevelUpView.SetName(unit.GetCode());
            
            // Kept for the close click. Before and after progress are bundled into one object that
            // is handed to GoToPlayerLevelUpScreen.
            _hasPlayerLeveledUp = result.HasPlayerLeveledUp();
            _playerLevelUpInfo = new PlayerLevelUpInfo(beforePlayerProgress, afterPlayerProgress);
            ShowTutorialHintIfRequired();
        }

        private void LogPlayerLevelAndXP(PlayerProgress newPlayerProgress)
        {
            _eventLogger.LogUserProperty(UserPropertyName.PlayerLevel, newPlayerProgress.Level.ToString());
            _eventLogger.LogUserProperty(UserPropertyName.LevelXP, newPlayerProgress.PlayerExperiencePointForLevel.ToString());
        }

        private void ShowTutorialHintIfRequired()
        {
            // The tutorial manager decides whether the card-leveled-up hint is due; the view only
            // shows it when asked.
            if (_tutorialManager.ShowCardLeveledUpHint())
            {
                GetView().ShowLevelUpHint();
            }
        }

        public void CloseButtonClicked()
        {
            // Routing comes before CloseDialog, so the next screen is requested while this dialog
            // is still open.
            ChangeScreen();
            GetView().CloseDialog();
        }

        private void SetUpgradeProgress(UnitUpgradeResult info)
        {
            IUnitLevelUpView unitLevelUpView = GetView();
            
            // A unit at max level has no next upgrade, so the copy counter and bar are replaced by
            // the max-level state.
            if (info.NewUnit.HasMaxLevel())
            {
                unitLevelUpView.SetMaxLevelReached();
            }
            else
            {
                int upgradeCost = info.NewUnit.UpgradeCopiesCost;
                int copies = info.NewUnit.Copies;
                unitLevelUpView.SetUpgradeProgress(copies, upgradeCost);
                
                // Reaching the cost exactly counts as full: 5 copies of 5 show the full-bar sign,
                // while 3 of 5 show the progress sign.
                if (copies >= upgradeCost)
                {
                    unitLevelUpView.ShowFullBarSign();
                }
                else
                {
                    unitLevelUpView.ShowProgressBarSign();
                }
            }
        }

        private void ChangeScreen()
        {
            if (_hasPlayerLeveledUp)
            {
                GetView().GoToPlayerLevelUpScreen(_playerLevelUpInfo);
            }
            else
            {
                GetView().GoToPreviousScreen();
            }
        }
        
        private void LogUnitLevelUp(IUnit newUnit) {
            // Event properties are keyed by the enum names of UserPropertyName and carry the unit
            // code and its new level.
            IDictionary<string, object> unitLevelUpEventProperties = new Dictionary<string, object>();
            
            unitLevelUpEventProperties.Add(UserPropertyName.UnitName.ToString(), newUnit.GetCode());
            unitLevelUpEventProperties.Add(UserPropertyName.UnitLevel.ToString(), newUnit.Level);
            
            _eventLogger.LogEventWithListUserDataEvent(EventName.UnitLevelUp, unitLevelUpEventProperties);
        }
    }
}
