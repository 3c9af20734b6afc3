/*
 * Command of type Time with no payload beyond its lockstep id.
 */
namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandTime : BattleCommand
	{
		public BattleCommandTime() : base(BattleCommandType.Time)
		{
		}
	}
}
