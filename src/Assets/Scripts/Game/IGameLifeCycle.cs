/*
 * Launches and stops the game.
 */
namespace Assets.Scripts.Game
{
    public interface IGameLifeCycle
    {
        void LaunchGame();

        void StopGame();
    }
}
