/*
 * User property names for IEventLogger.LogUserProperty, spanning rating, unit, question, match,
 * chest, win-loss counts, level and profile fields.
 */
namespace Assets.Scripts.Data.Log.Amplitude
{
    public enum UserPropertyName
    {
        Elo,
        UnitName,
        UnitLevel,
        Question,
        CorrectAnswer,
        MatchResult,
        EloDifference,
        PlayerDeck,
        MatchDuration,
        TutorialMatch,
        ChestType,
        Crowns,
        GamesLost,
        GamesWon,
        GamesDraw,
        PlayerLevel,
        LevelXP,
        PlayerName,
        PlayerAge,
        PlayerGender
    }
}
