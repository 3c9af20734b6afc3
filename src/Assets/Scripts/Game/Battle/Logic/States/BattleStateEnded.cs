/*
 * A short-lived end state: its first update switches to None, and leaving it disconnects the
 * client, so the connection closes right after a battle ends.
 */
using Assets.Scripts.Game.Battle.Connection;

namespace Assets.Scripts.Game.Battle.Logic.States
{
    public class BattleStateEnded : BattleStateLogic
    {
        private readonly IBattleConnectionClient _client;

        public BattleStateEnded(IBattleConnectionClient client)
        {
            _client = client;
        }

        protected override void OnUpdateState(float deltaTime)
        {
            stateMachine.SwitchToState(BattleState.None);
        }

        protected override void OnExitState()
        {
            _client.Disconnect();
        }
    }
}
