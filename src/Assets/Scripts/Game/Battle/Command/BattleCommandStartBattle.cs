/*
 * Command of type StartBattle, carrying the battle information data.
 */
using Assets.Scripts.Game.Battle.Data;

namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandStartBattle : BattleCommand
	{
        public BattleInfoData BattleInfo;
		public BattleCommandStartBattle() : base(BattleCommandType.StartBattle)
		{
		}
	}
}
