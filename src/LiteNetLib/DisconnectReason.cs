/*
 * Enumerates the causes passed to INetEventListener.OnPeerDisconnected when a peer connection
 * ends.
 */
namespace LiteNetLib
{
    public enum DisconnectReason
    {
        StopCalled,
        SocketReceiveError,
        ConnectionFailed,
        Timeout,
        SocketSendError,
        RemoteConnectionClose,
        DisconnectPeerCalled
    }
}
