/*
 * Server's answer to a login, with its state and an error message.
 */
namespace Assets.Scripts.Game.Battle.Command
{
	public class BattleCommandLoginResponse : BattleCommand
	{
		public BattleCommandLoginState State;
		public string ErrorMessage;

		public BattleCommandLoginResponse() : base(BattleCommandType.LoginResponse)
		{
		}
	}
}
