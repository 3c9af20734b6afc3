namespace Assets.Scripts.Ui.Screens.Main
{
    /// <summary>
    /// Marks the main screen and its presenter as one pair; the screen has no user actions of its
    /// own.
    /// </summary>
    public interface IMainActions
    {
    }
}
