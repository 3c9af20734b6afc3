namespace Assets.Scripts.Ui.Screens.Login
{
    /// <summary>
    /// The login screen's one user action.
    /// </summary>
    public interface ILoginAction
    {
        void Login();
    }
}
