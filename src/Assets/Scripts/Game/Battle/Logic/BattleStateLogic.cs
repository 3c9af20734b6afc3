/*
 * Base class for every battle state: it binds the generic state machine types to battle states and
 * supplies empty connection-listener callbacks, so each state overrides only the events it cares
 * about.
 */
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Assets.Scripts.Utils.State;

namespace Assets.Scripts.Game.Battle.Logic
{
    public abstract class BattleStateLogic : StateLogic<BattleState, BattleStateLogic, BattleStateMachine>
        , IBattleConnectionClientListener
    {
        public virtual void OnBattleConnectionStateChanged(BattleConnectionState state)
        {
        }

        public virtual void OnBattleCommandReceived(BattleCommand command)
        {
        }

        public virtual void OnBattleConnectionError(string error)
        {
        }
    }
}
