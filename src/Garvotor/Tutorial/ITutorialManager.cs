namespace Garvotor.Tutorial
{
    /// <summary>
    /// Tells the screens where the player is in the tutorial and which hints to show.
    /// </summary>
    public interface ITutorialManager
    {
        bool HasFinishedTutorial();

        bool CanPlay();

        bool ShowDeckHint();

        bool ShouldShowFirstVictoryHint();

        bool ShouldShowFirstRealVictoryHint();

        bool ShowDefeatHint();

        bool ShowNewUserLevelHint();

        bool ShowNewChestHint();

        bool ShowCardToLevelUpHint();

        bool ShowCardLeveledUpHint();

        bool ShouldShowTutorialFinishedMessage();

        bool IsInFirstTutorialStep();

        int GetTutorialStep();

        int GetTutorialSteps();

        string GetCurrentAiPlayerCode();

        bool ShowPolicyAndServiceScreen();
    }
}
