/*
 * Analytics event names passed to IEventLogger, covering match, tutorial, unit, player level,
 * chest, question and COPPA navigation events.
 */
namespace Assets.Scripts.Data.Log.Amplitude
{
    public enum EventName
    {
        NewGame,
        UnitSpawned,
        SplashScreen,
        TutorialStep,
        TutorialCompleted,
        UnitLevelUp,
        PlayerLevelUp,
        CrownWon,
        ChestWon,
        ChestOpen,
        AnsweredQuestion,
        GameFinished,
        TutorialMatchStarted,
        TutorialMatchEnded,
        NavCoppa, 
        NavCoppaConfirmation, 
        NavCoppaPrivacy, 
        NavCoppaTerms, 

    }
}
