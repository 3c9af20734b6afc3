/*
 * Byte-sized packet kinds; unassigned members continue numbering, so Ping is 6, Disconnect 10 and
 * MtuOk 16.
 */
namespace LiteNetLib
{
    enum PacketProperty : byte
    {
        None,
        ReliableOrdered = 3,
        AckReliableOrdered = 5,
        Ping,
        Pong,
        ConnectRequest,
        ConnectAccept,
        Disconnect,
        MtuCheck = 15,
        MtuOk
    }
}
