/*
 * Android login variant backed by Google Play Games. The constructor configures the client to
 * request an ID token and activates it as Unity's Social platform, so the base class's Social
 * calls go through Play Games.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Assets.Scripts.Domain.Repository;

namespace Login
{
    public class AndroidLogin : AbstractBaseLogin
    {
        public AndroidLogin(Domain.Repository.IUserCredentialsRepository userCredentialsRepository, ILoginRepository loginRepository) :
            base(userCredentialsRepository, loginRepository)
        {
            var config = new PlayGamesClientConfiguration.Builder()
                .RequestIdToken()
                .Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
        }

        protected override string GetPlatform()
        {
            return Platform.ANDROID.ToString();
        }

        protected override string GetToken()
        {
            // This ID token is what SocialLink receives when no credentials are stored.
            return PlayGamesPlatform.Instance.GetIdToken();
        }

        protected override bool IsAuthenticated()
        {
            return UnityEngine.Social.localUser.authenticated;
        }
    }
}
