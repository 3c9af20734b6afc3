/*
 * iOS login variant that relies on the Social platform Unity provides on the device; it reports
 * the IOS platform name and sends an empty token when linking accounts.
 */
using Assets.Scripts.Domain.Repository;

namespace Login
{
    public class IosLogin : AbstractBaseLogin
    {
        public IosLogin(Domain.Repository.IUserCredentialsRepository userCredentialsRepository, ILoginRepository loginRepository) :
            base(userCredentialsRepository, loginRepository)
        {
        }

        protected override string GetPlatform()
        {
            return Platform.IOS.ToString();
        }

        protected override string GetToken()
        {
            return string.Empty;
        }

        protected override bool IsAuthenticated()
        {
            return UnityEngine.Social.localUser.authenticated;
        }
    }
}
