namespace Assets.Scripts.Ui.Screens.Main
{
    /// <summary>
    /// The arena's two ways to start a match: ranked against another player, or training.
    /// </summary>
    public interface IArenaActions
    {
        void LaunchGame();

        void LaunchTrainingGame();
    }
}
