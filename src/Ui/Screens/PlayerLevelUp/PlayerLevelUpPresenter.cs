/*
 * Fills the level-up view from a PlayerLevelUpInfo and logs the new level. Health is shown as the
 * old value with the gain beside it, while experience and level come from the new progress. The
 * hero model is always the fixed HeroName. A tutorial hint is added when the tutorial manager asks
 * for it.
 */
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Ui.Base;
using Domain.Model;
using Garvotor.Tutorial;

namespace Ui.Screens.PlayerLevelUp
{
    public class PlayerLevelUpPresenter : BasePresenter<IPlayerLevelUpView>
    {
        private const string HeroName = "hector";

        private readonly IEventLogger _eventLogger;
        private readonly ITutorialManager _tutorialManager;

        public PlayerLevelUpPresenter(IEventLogger eventLogger, ITutorialManager tutorialManager)
        {
            _eventLogger = eventLogger;
            _tutorialManager = tutorialManager;
        }

        public void SetPlayerLevelUpInfo(PlayerLevelUpInfo playerLevelUpInfo)
        {
            var oldProgress = playerLevelUpInfo.OldPlayerProgress;
            var newProgress = playerLevelUpInfo.NewPlayerProgress;

            // GetHealthDifference supplies the gain, which the view shows with a leading plus
            // sign.
            GetView().SetAddedHealth(playerLevelUpInfo.GetHealthDifference());
            GetView().SetHealth(oldProgress.Health);
            GetView().SetExperience(newProgress.PlayerExperiencePointForLevel,
                newProgress.ExperiencePointsForNextLevel);
            GetView().SetLevel(newProgress.Level);
            GetView().SetHero(HeroName);
            ShowTutorialHintIfRequired();
            LogPlayerLevelUp(newProgress.Level);
        }

        public void CloseButtonClicked()
        {
            GetView().CloseDialog();
        }

        private void LogPlayerLevelUp(int currentLevel)
        {
            // The new level is sent as a string along with the event.
            _eventLogger.LogEventWithUserData(EventName.PlayerLevelUp, currentLevel.ToString());
        }


        private void ShowTutorialHintIfRequired()
        {
            if (_tutorialManager.ShowNewUserLevelHint())
            {
                GetView().ShowLevelUpHint();
            }
        }
    }
}
