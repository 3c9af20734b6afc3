/*
 * Defines the battle network client, with ConnectorType choosing between single and multiplayer.
 * The client extends IConnectionClient with outgoing login, find-battle, card-use and
 * finish-battle messages. It also exposes its state and keeps a list of listeners. It implements
 * the listener interface itself.
 */
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection.Connector;

namespace Assets.Scripts.Game.Battle.Connection
{
    public enum ConnectorType
    {
        Singleplayer,
        Multiplayer
    }

    public interface IBattleConnectionClient : IConnectionClient, IBattleConnectionClientListener
    {
        void SendUseCard(int lane, string cardName, string position, string userId);

        void SendFindBattle(FindBattleOptions battleOptions);

        void SendLogin(string playerId, string token, string playerName);

        /// <summary>
        /// Receives unscaled delta time, so the caller's time scale does not affect it.
        /// </summary>
        void Update(float unscaledDeltaTime);

        void AddListener(IBattleConnectionClientListener listener);

        void RemoveListener(IBattleConnectionClientListener listener);

        BattleConnectionState State { get; }

        void SendFinishBattle(int finishedOnStep, string winningPlayerId);
    }
}
