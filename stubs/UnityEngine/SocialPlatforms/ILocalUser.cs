// Stand-in for UnityEngine.SocialPlatforms' ILocalUser: the signed-in player of the social platform; nobody signs in here.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// The player on this device, as the social platform knows them.
    /// </summary>
    public interface ILocalUser
    {
        /// <summary>Whether the player is signed in.</summary>
        bool authenticated { get; }

        /// <summary>The player's id on the platform.</summary>
        string id { get; }

        /// <summary>Tries to sign the player in and calls back with the outcome.</summary>
        void Authenticate(Action<bool> callback);
    }
}
