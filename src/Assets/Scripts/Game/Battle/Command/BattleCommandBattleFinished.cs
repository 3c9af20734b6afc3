/*
 * Command reporting the step on which a battle ended and which player won.
 */
namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandBattleFinished : BattleCommand
	{
		public int step;
		public string winningPlayerId;

		public BattleCommandBattleFinished() : base(BattleCommandType.BattleFinished)
		{
		}
	}
}
