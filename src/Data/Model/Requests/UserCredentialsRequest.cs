/*
 * Credentials pair of user id and token sent at login.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class UserCredentialsRequest
    {
        public string userId;
        public string token;
    }
}
