// Working replacement of the old LiteNetLib NetServer: accepts clients that bring the right key.
using System.Net;
using System.Text;

namespace LiteNetLib
{
    /// <summary>
    /// Listens on a UDP port. A connect request with the right key is accepted while fewer than
    /// maxClients are connected; any other request gets no answer.
    /// </summary>
    public sealed class NetServer : NetBase
    {
        private readonly int _maxClients;
        private readonly string _connectKey;

        public NetServer(INetEventListener listener, int maxClients, string connectKey) : base(listener)
        {
            _maxClients = maxClients;
            _connectKey = connectKey;
        }

        /// <summary>
        /// Opens the socket on the given port of every local address; throws if the port is taken.
        /// </summary>
        public void Start(int port)
        {
            Bind(port);
        }

        /// <summary>
        /// Tells the peer it is disconnected and forgets it; OnPeerDisconnected follows with
        /// DisconnectPeerCalled in the next PollEvents.
        /// </summary>
        public void DisconnectPeer(NetPeer peer)
        {
            if (peer.Connected)
            {
                Drop(peer, DisconnectReason.DisconnectPeerCalled, true);
            }
        }

        internal override void Tick(long now)
        {
        }

        internal override void HandleConnect(PacketProperty property, byte[] data, int length, IPEndPoint from)
        {
            if (property != PacketProperty.ConnectRequest)
            {
                return;
            }
            NetPeer peer;
            // A repeated request from a connected client means our accept was late: accept again.
            var known = TryGetPeer(from, out peer);
            if (!known)
            {
                if (PeerCount >= _maxClients || Encoding.UTF8.GetString(data, 1, length - 1) != _connectKey)
                {
                    return;
                }
                peer = new NetPeer(this, new NetEndPoint(new IPEndPoint(from.Address, from.Port)));
                AddPeer(peer);
            }
            SendTo(new[] { (byte)PacketProperty.ConnectAccept }, 1, from);
            if (!known)
            {
                Raise(() => Listener.OnPeerConnected(peer));
            }
        }
    }
}
