/*
 * User data returned at login: id, username, token and session id.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class UserResponse
    {
        public string userId;
        public string username;
        public string token;
        public string sessionId;
    }
}
