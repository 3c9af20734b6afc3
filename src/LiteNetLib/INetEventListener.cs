/*
 * Callback contract for network events: peer connect, disconnect with a DisconnectReason and
 * socket error code, network errors, received data and latency updates.
 */
using LiteNetLib.Utils;

namespace LiteNetLib
{
    public interface INetEventListener
    {
        void OnPeerConnected(NetPeer peer);

        void OnPeerDisconnected(NetPeer peer, DisconnectReason disconnectReason, int socketErrorCode);

        void OnNetworkError(NetEndPoint endPoint, int socketErrorCode);

        void OnNetworkReceive(NetPeer peer, NetDataReader reader);

        void OnNetworkLatencyUpdate(NetPeer peer, int latency);
    }
}
