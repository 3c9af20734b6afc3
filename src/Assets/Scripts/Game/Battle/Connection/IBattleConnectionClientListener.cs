/*
 * Receives battle connection callbacks: state changes, incoming commands, and errors as strings.
 */
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection.Connector;

namespace Assets.Scripts.Game.Battle.Connection
{
    public interface IBattleConnectionClientListener
    {
        void OnBattleConnectionStateChanged(BattleConnectionState state);

        void OnBattleCommandReceived(BattleCommand command);

        void OnBattleConnectionError(string error);
    }
}
