using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.Login
{
    /// <summary>
    /// The login view; its presenter calls nothing on it beyond the error handler.
    /// </summary>
    public interface ILoginScreen : BaseViewContract
    {
    }
}
