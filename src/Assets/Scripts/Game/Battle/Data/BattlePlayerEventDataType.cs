/*
 * Kind of player event payload, with None at 0 as the default and UseCard at 1.
 */
namespace Assets.Scripts.Game.Battle.Data
{
    public enum BattlePlayerEventDataType
    {
        None = 0,
        UseCard = 1
    }
}
