using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.Main
{
    /// <summary>
    /// The arena panel of the main screen: player name and rating, the battle buttons, the
    /// tutorial progress and hints, and the way into a battle.
    /// </summary>
    public interface IArenaView : BaseViewContract
    {
        void SetEloCount(int count);

        void SetUsername(string username);

        /// <summary>
        /// True shows the regular battle buttons, false the tutorial ones.
        /// </summary>
        void ToggleRealTimeButtons(bool showPlayRealTime);

        void ShowTutorialSteps(int tutorialStep, int tutorialSteps);

        void ShowTutorialHint();

        void ShowNeedToOpenChest();

        void ShowUserPreferences();

        void TransitionToBattle();
    }
}
