// Stand-in for GooglePlayGames' PlayGamesPlatform: it takes a configuration, and nobody is ever signed in.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// The Play Games social platform. Nobody signs in here, so there is never an id token.
    /// </summary>
    public class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform Platform = new PlayGamesPlatform();

        private PlayGamesPlatform()
        {
        }

        /// <summary>The one platform.</summary>
        public static PlayGamesPlatform Instance
        {
            get { return Platform; }
        }

        /// <summary>Sets the platform's sign-in options.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        /// <summary>Makes Play Games the active social platform and returns it.</summary>
        public static PlayGamesPlatform Activate()
        {
            return Platform;
        }

        /// <summary>The signed-in player's id token: always null, nobody is signed in.</summary>
        public string GetIdToken()
        {
            return null;
        }
    }
}
