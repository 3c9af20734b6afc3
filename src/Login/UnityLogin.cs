/*
 * Login variant that always reports an authenticated user, so the base class skips platform
 * authentication and logs in with stored credentials; the device's unique identifier serves as its
 * token.
 */
using Assets.Scripts.Domain.Repository;

namespace Login
{
    public class UnityLogin : AbstractBaseLogin
    {
        public UnityLogin(Domain.Repository.IUserCredentialsRepository userCredentialsRepository, ILoginRepository loginRepository) :
            base(userCredentialsRepository, loginRepository)
        {
        }

        protected override bool IsAuthenticated()
        {
            return true;
        }

        protected override string GetPlatform()
        {
            return Platform.UNITY.ToString();
        }

        protected override string GetToken()
        {
            return UnityEngine.SystemInfo.deviceUniqueIdentifier;
        }
    }
}
