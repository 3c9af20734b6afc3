using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.Main
{
    /// <summary>
    /// The main screen as its presenter sees it: it can only be sent on to the policy form.
    /// </summary>
    public interface IMainView : BaseViewContract
    {
        void GoToPolicyAndServiceScreen();
    }
}
