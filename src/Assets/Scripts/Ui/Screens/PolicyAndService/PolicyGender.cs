namespace Assets.Scripts.Ui.Screens.PolicyAndService
{
    /// <summary>
    /// The genders the profile form offers; none until the player picks one. The name is sent to
    /// the server.
    /// </summary>
    public enum PolicyGender
    {
        none,
        male,
        female,
        other
    }
}
