/*
 * Lifecycle states of a battle connection, including one for being connected while still waiting
 * on the first command.
 */
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Game.Battle.TestServer;

namespace Assets.Scripts.Game.Battle.Connection.Connector
{
    public enum BattleConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        ConnectedWaitingFirstCommand,
        Disconnecting
    }
}
