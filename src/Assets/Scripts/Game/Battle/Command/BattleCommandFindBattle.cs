/*
 * Matchmaking request that wraps a serializable options struct, which currently holds only the
 * battle id to look for.
 */
using System;

namespace Assets.Scripts.Game.Battle.Command
{
	[Serializable]
	public struct FindBattleOptions
	{
		public string battleId;

		public FindBattleOptions(string battleId)
		{
			this.battleId = battleId;
		}
	}

	public class BattleCommandFindBattle : BattleCommand
	{
		public FindBattleOptions options;

		public BattleCommandFindBattle() : base(BattleCommandType.FindBattle)
		{
		}
	}
}
