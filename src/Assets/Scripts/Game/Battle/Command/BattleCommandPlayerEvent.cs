/*
 * Carries one player action as a nested JSON string.
 */
namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandPlayerEvent : BattleCommand
	{
		public string EventDataJson;

		public BattleCommandPlayerEvent() : base(BattleCommandType.PlayerEvent)
		{
		}
	}
}
