/*
 * Turns a JSON string into a BattleCommand.
 */
using Assets.Scripts.Game.Battle.Command;

namespace Assets.Scripts.Game.Battle.Command
{
    public interface IBattleCommandFactory
    {
        BattleCommand FromJson(string json);
    }
}
