/*
 * Delivery modes for sending; ReliableOrdered is the only one declared.
 */
namespace LiteNetLib
{
    public enum SendOptions
    {
        ReliableOrdered
    }
}
