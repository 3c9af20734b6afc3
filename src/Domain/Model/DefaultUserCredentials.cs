/*
 * Credentials built from a user id and token given at construction. They always report themselves
 * as non-empty.
 */
namespace Domain.Model
{
    public class DefaultUserCredentials : Assets.Scripts.Domain.Model.IUserCredentials
    {
        private readonly string _userId;
        private readonly string _token;

        public DefaultUserCredentials(string userId, string token)
        {
            _userId = userId;
            _token = token;
        }

        public string GetUserId()
        {
            return _userId;
        }

        public string GetToken()
        {
            return _token;
        }

        /// <summary>
        /// Returns false even when the stored strings are null or empty, so emptiness is decided by
        /// the type, not by the values.
        /// </summary>
        public bool IsEmpty()
        {
            return false;
        }
    }
}
