/*
 * Wraps an IPEndPoint, built either from a literal address or through a DNS lookup, and exposes
 * its host text, port, value equality and a packed numeric id. Equality and hashing defer to the
 * wrapped IPEndPoint, so two instances with the same address and port compare equal and can share
 * a dictionary key.
 */
using System.Net;
using System.Net.Sockets;

namespace LiteNetLib
{
    public sealed class NetEndPoint
    {
        internal readonly IPEndPoint EndPoint;

        internal NetEndPoint(IPEndPoint ipEndPoint)
        {
            EndPoint = ipEndPoint;
        }

        /// <summary>
        /// NetEndPoint constructor
        /// </summary>
        /// <param name="hostStr">Ip address or host name</param>
        /// <param name="port">port</param>
        public NetEndPoint(string hostStr, int port)
        {
            IPAddress ip;
            // Literal IPv4 or IPv6 text parses directly; only other strings go to DNS, which is
            // asked for IPv4 alone.
            if (!IPAddress.TryParse(hostStr, out ip))
            {
                ip = ResolveAddress(hostStr, AddressFamily.InterNetwork);
            }
            // Null here means DNS returned no IPv4 address.
            if (ip == null)
                throw new System.Exception("Invalid address: " + hostStr);
            EndPoint = new IPEndPoint(ip, port);
        }

        public string Host
        {
            get { return EndPoint.Address.ToString(); }
        }

        public int Port
        {
            get { return EndPoint.Port; }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is NetEndPoint))
                return false;
            return EndPoint.Equals(((NetEndPoint)obj).EndPoint);
        }

        public override string ToString()
        {
            return EndPoint.ToString();
        }

        public override int GetHashCode()
        {
            return EndPoint.GetHashCode();
        }

        private IPAddress ResolveAddress(string hostStr, AddressFamily addressFamily)
        {
            // This is a blocking lookup; the first IPv4 entry in list order wins.
            IPHostEntry hostEntry = Dns.GetHostEntry(hostStr);

            foreach (IPAddress ip in hostEntry.AddressList)
            {
                if (ip.AddressFamily == addressFamily)
                {
                    return ip;
                }
            }
            return null;
        }

        internal long GetId()
        {
            byte[] addr = EndPoint.Address.GetAddressBytes();
            long id = 0;
            if (addr.Length == 4)
            {
                id = addr[0];
                id |= (long)addr[1] << 8;
                id |= (long)addr[2] << 16;
                id |= (long)addr[3] << 24;
                id |= (long)EndPoint.Port << 32;
            }
            return id;
        }
    }
}
