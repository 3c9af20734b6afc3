/*
 * Base network command, carrying a command type and the lockstep step it belongs to.
 */
using System;

namespace Assets.Scripts.Game.Battle.Command
{
	[Serializable]
	public class BattleCommand
	{
		public int LockStepId = 0;
		public BattleCommandType Type;

		public BattleCommand()
		{
		}

		public BattleCommand(BattleCommandType type)
		{
			Type = type;
		}
	}
}
