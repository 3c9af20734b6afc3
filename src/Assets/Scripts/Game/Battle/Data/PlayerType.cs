/*
 * Marks a battle player as human or AI-controlled.
 */
namespace Assets.Scripts.Game.Battle.Data
{
    public enum PlayerType
    {
        Human,
        Ai
    }
}
