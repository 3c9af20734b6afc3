// Working replacement of the old LiteNetLib NetClient: one connection to a server, with connect retries.
using System;
using System.Net;
using System.Text;

namespace LiteNetLib
{
    /// <summary>
    /// Connects to one NetServer. The connect request carries the key and is repeated every
    /// ReconnectDelay ms until the server accepts or MaxConnectAttempts are spent.
    /// </summary>
    public sealed class NetClient : NetBase
    {
        private readonly string _connectKey;
        private NetPeer _peer;
        private bool _connecting;
        private int _attempts;
        private long _nextAttempt;

        public NetClient(INetEventListener listener, string connectKey) : base(listener)
        {
            _connectKey = connectKey;
            MaxConnectAttempts = 10;
            ReconnectDelay = 500;
        }

        /// <summary>
        /// Connect requests sent before giving up with DisconnectReason.ConnectionFailed.
        /// </summary>
        public int MaxConnectAttempts { get; set; }

        /// <summary>
        /// Milliseconds between two connect requests.
        /// </summary>
        public int ReconnectDelay { get; set; }

        /// <summary>
        /// The server, once Connect was called; null before.
        /// </summary>
        public NetPeer Peer
        {
            get { return _peer; }
        }

        /// <summary>
        /// True from the server's accept (seen in PollEvents) until a disconnect.
        /// </summary>
        public bool IsConnected
        {
            get { return _peer != null && _peer.Connected; }
        }

        /// <summary>
        /// Half the last measured round trip to the server, in milliseconds.
        /// </summary>
        public int Ping
        {
            get { return _peer == null ? 0 : _peer.Ping; }
        }

        /// <summary>
        /// Opens the socket on a free local port.
        /// </summary>
        public void Start()
        {
            Bind(0);
        }

        /// <summary>
        /// Starts connecting to host:port; throws for an address that does not resolve.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (!Running)
            {
                throw new InvalidOperationException("NetClient.Start was not called");
            }
            _peer = new NetPeer(this, new NetEndPoint(host, port));
            _connecting = true;
            _attempts = 0;
            SendConnectRequest();
        }

        internal override void Tick(long now)
        {
            if (!_connecting || now < _nextAttempt)
            {
                return;
            }
            if (_attempts >= MaxConnectAttempts)
            {
                _connecting = false;
                var peer = _peer;
                Raise(() => Listener.OnPeerDisconnected(peer, DisconnectReason.ConnectionFailed, 0));
                return;
            }
            SendConnectRequest();
        }

        internal override void HandleConnect(PacketProperty property, byte[] data, int length, IPEndPoint from)
        {
            if (property == PacketProperty.ConnectAccept && _connecting && from.Equals(_peer.EndPoint.EndPoint))
            {
                _connecting = false;
                AddPeer(_peer);
                var peer = _peer;
                Raise(() => Listener.OnPeerConnected(peer));
            }
        }

        private void SendConnectRequest()
        {
            _attempts++;
            _nextAttempt = Now + ReconnectDelay;
            var key = Encoding.UTF8.GetBytes(_connectKey);
            var packet = new byte[key.Length + 1];
            packet[0] = (byte)PacketProperty.ConnectRequest;
            key.CopyTo(packet, 1);
            SendTo(packet, packet.Length, _peer.EndPoint.EndPoint);
        }
    }
}
