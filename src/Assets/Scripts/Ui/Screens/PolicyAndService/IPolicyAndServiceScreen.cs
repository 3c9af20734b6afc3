using Assets.Scripts.Ui.Base;

namespace Assets.Scripts.Ui.Screens.PolicyAndService
{
    /// <summary>
    /// The profile form (name, age, gender): one error mark per field, the confirm button, and the
    /// way on once the profile is stored.
    /// </summary>
    public interface IPolicyAndServiceScreen : BaseViewContract
    {
        void ShowErrorUsername();

        void HideErrorUsername();

        void ShowErrorAge();

        void HideErrorAge();

        void ShowErrorGender();

        void HideErrorGender();

        void SetConfirmButtonEnabled(bool enabled);

        void NextScreen();
    }
}
