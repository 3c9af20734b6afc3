/*
 * Credentials pair of a user id and a token returned by the server.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class UserCredentialsResponse
    {
        public string userId;
        public string token;
    }
}
