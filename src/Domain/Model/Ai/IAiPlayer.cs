using Game.Ai;

namespace Domain.Model.Ai
{
    /// <summary>
    /// An opponent run by the game: its health and the strategy that plays for it in a battle.
    /// </summary>
    public interface IAiPlayer
    {
        int GetHealth();

        IAiStrategy GetStrategy(GameContext gameContext);
    }
}
