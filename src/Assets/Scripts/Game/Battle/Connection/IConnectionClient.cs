/*
 * Basic connection control with a default or explicit URL, plus the current player id, a connected
 * flag, latency and a settable connector type.
 */
using Assets.Scripts.Game.Battle.Connection;

namespace Assets.Scripts.Game.Battle.Connection
{
    public interface IConnectionClient
    {
        void Connect();

        void Connect(string url);

        void Disconnect();

        string CurrentPlayerId { get; }

        bool Connected { get; }

        float Latency { get; }
        
        ConnectorType ConnectorType { set; get; }

    }
}
