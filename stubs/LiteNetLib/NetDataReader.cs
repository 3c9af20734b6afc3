// Working replacement of the old LiteNetLib NetDataReader: hands over one received payload.
namespace LiteNetLib.Utils
{
    /// <summary>
    /// The bytes of one received datagram, without its header.
    /// </summary>
    public sealed class NetDataReader
    {
        private readonly byte[] _data;

        internal NetDataReader(byte[] data)
        {
            _data = data;
        }

        /// <summary>
        /// Returns the payload as the sender passed it to NetPeer.Send.
        /// </summary>
        public byte[] GetBytes()
        {
            return _data;
        }
    }
}
