/*
 * Holds a user's id, username, token and session id, all set once in the constructor.
 */
namespace Assets.Scripts.Domain.Model
{
    public class User
    {
        public User(string userId, string username, string token, string sessionId)
        {
            UserId = userId;
            Username = username;
            Token = token;
            SessionId = sessionId;
        }

        public string UserId
        {
            get; private set;
        }

        public string Username
        {
            get; private set;
        }

        public string Token
        {
            get; private set;
        }

        public string SessionId
        {
            get; private set;
        }

        public bool HasUsername() {
            // A null or empty username counts as missing, but a whitespace-only one counts as
            // present.
            return !string.IsNullOrEmpty(Username);
        }
    }
}
