/*
 * Login request body that wraps the user's credentials in one nested object.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class LoginRequest
    {
        public UserCredentialsRequest userCredentials;

        public LoginRequest(UserCredentialsRequest userCredentials)
        {
            this.userCredentials = userCredentials;
        }
    }
}
