/*
 * An idle battle state: entering it disconnects the client, so each return to None, whether from a
 * cancel, a lost connection or the end of a battle, closes the connection.
 */
using Assets.Scripts.Game.Battle.Connection;

namespace Game.Battle.Logic.States
{
    public class BattleStateNone : Assets.Scripts.Game.Battle.Logic.BattleStateLogic
    {
        private readonly IBattleConnectionClient _client;
        
        public BattleStateNone(IBattleConnectionClient client)
        {
            _client = client;
        }

        protected override void OnEnterState()
        {
            _client.Disconnect();
        }
    }
}
