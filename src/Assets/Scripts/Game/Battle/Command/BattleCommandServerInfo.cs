/*
 * Command of type ServerInfo with no fields of its own.
 */
namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandServerInfo : BattleCommand
	{
		public BattleCommandServerInfo() : base(BattleCommandType.ServerInfo)
		{
		}
	}
}
