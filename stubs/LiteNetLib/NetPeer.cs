// Working replacement of the old LiteNetLib NetPeer: the far end of a connection, compared by reference.
using System;

namespace LiteNetLib
{
    /// <summary>
    /// One connected remote end. Sends are dropped once the peer is disconnected.
    /// </summary>
    public sealed class NetPeer
    {
        private readonly NetBase _host;
        internal bool Connected;
        internal long LastReceive;
        internal long NextPing;
        internal int Ping;

        internal NetPeer(NetBase host, NetEndPoint endPoint)
        {
            _host = host;
            EndPoint = endPoint;
        }

        /// <summary>
        /// The remote address and port.
        /// </summary>
        public NetEndPoint EndPoint { get; }

        /// <summary>
        /// Sends length bytes of data from start as one datagram; the other side gets them in one
        /// NetworkReceiveEvent.
        /// </summary>
        public void Send(byte[] data, int start, int length, SendOptions options)
        {
            if (!Connected)
            {
                return;
            }
            var packet = new byte[length + 1];
            packet[0] = (byte)PacketProperty.ReliableOrdered;
            Buffer.BlockCopy(data, start, packet, 1, length);
            _host.SendTo(packet, packet.Length, EndPoint.EndPoint);
        }
    }
}
