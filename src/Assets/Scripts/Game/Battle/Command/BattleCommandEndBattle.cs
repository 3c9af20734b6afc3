/*
 * Command with no payload, typed EndBattle, marking the end of a battle.
 */
namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandEndBattle : BattleCommand
	{
		public BattleCommandEndBattle() : base(BattleCommandType.EndBattle)
		{
		}
	}
}
