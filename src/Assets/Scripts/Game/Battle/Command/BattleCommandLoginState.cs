/*
 * Status of a battle login response, with Error at 0, so a default value reads as Error.
 */
namespace Assets.Scripts.Game.Battle.Command
{
    public enum BattleCommandLoginState
    {
        Error = 0,
        Ok = 1
    }
}
