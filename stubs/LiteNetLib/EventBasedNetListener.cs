// Working replacement of the old LiteNetLib EventBasedNetListener: turns listener calls into events.
using System;
using LiteNetLib.Utils;

namespace LiteNetLib
{
    /// <summary>
    /// An INetEventListener that raises one event per listener call.
    /// </summary>
    public sealed class EventBasedNetListener : INetEventListener
    {
        public event Action<NetPeer> PeerConnectedEvent;
        public event Action<NetPeer, DisconnectReason, int> PeerDisconnectedEvent;
        public event Action<NetEndPoint, int> NetworkErrorEvent;
        public event Action<NetPeer, NetDataReader> NetworkReceiveEvent;
        public event Action<NetPeer, int> NetworkLatencyUpdateEvent;

        void INetEventListener.OnPeerConnected(NetPeer peer)
        {
            PeerConnectedEvent?.Invoke(peer);
        }

        void INetEventListener.OnPeerDisconnected(NetPeer peer, DisconnectReason disconnectReason, int socketErrorCode)
        {
            PeerDisconnectedEvent?.Invoke(peer, disconnectReason, socketErrorCode);
        }

        void INetEventListener.OnNetworkError(NetEndPoint endPoint, int socketErrorCode)
        {
            NetworkErrorEvent?.Invoke(endPoint, socketErrorCode);
        }

        void INetEventListener.OnNetworkReceive(NetPeer peer, NetDataReader reader)
        {
            NetworkReceiveEvent?.Invoke(peer, reader);
        }

        void INetEventListener.OnNetworkLatencyUpdate(NetPeer peer, int latency)
        {
            NetworkLatencyUpdateEvent?.Invoke(peer, latency);
        }
    }
}
