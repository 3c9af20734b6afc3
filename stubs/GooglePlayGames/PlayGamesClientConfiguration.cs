// Stand-in for GooglePlayGames.BasicApi's PlayGamesClientConfiguration: the sign-in options, built by its Builder.

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// How the Play Games client signs in; no option changes anything here, since nobody signs in.
    /// </summary>
    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration()
        {
        }

        /// <summary>
        /// Collects the options of a configuration.
        /// </summary>
        public class Builder
        {
            /// <summary>Asks for an id token at sign-in.</summary>
            public Builder RequestIdToken()
            {
                return this;
            }

            /// <summary>Makes the configuration.</summary>
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
