/*
 * Login request carrying player id, token, display name and client version.
 */
namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandLogin : BattleCommand
	{
		public string PlayerId;
		public string Token;
		public string PlayerName;
		public int ClientVersion;

		public BattleCommandLogin() : base(BattleCommandType.Login)
		{
		}
	}
}
