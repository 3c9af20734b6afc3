// Stand-in for UnityEngine.Social: the social platform's local user, who is never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Entry point to the social platform (Game Center, Google Play Games).
    /// </summary>
    public static class Social
    {
        private static readonly ILocalUser User = new SignedOutUser();

        /// <summary>The player on this device; never signed in here.</summary>
        public static ILocalUser localUser
        {
            get { return User; }
        }

        /// <summary>A local user whose sign-in always fails.</summary>
        private class SignedOutUser : ILocalUser
        {
            public bool authenticated
            {
                get { return false; }
            }

            public string id
            {
                get { return "0"; }
            }

            public void Authenticate(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}
