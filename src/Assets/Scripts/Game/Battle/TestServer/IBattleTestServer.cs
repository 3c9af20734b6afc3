/*
 * Controls the battle test server: start it, start or stop listening, and get or set an active
 * flag.
 */
namespace Assets.Scripts.Game.Battle.TestServer
{
    public interface IBattleTestServer
    {
        bool Listening { get; }

        void Start();

        void StartListening();

        void StopListening();

        bool isActive();

        void SetActive(bool isActive);
    }
}
