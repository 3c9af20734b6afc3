/*
 * Credentials object that returns empty strings for the user id and token, and reports itself as
 * empty.
 */
namespace Assets.Scripts.Domain.Model
{
    public class EmptyUserCredentials : IUserCredentials
    {
        public EmptyUserCredentials() {}

        public string GetUserId()
        {
            return string.Empty;
        }

        public string GetToken()
        {
            return string.Empty;
        }

        /// <summary>
        /// Always true here, so callers can tell this apart from credentials built from real
        /// values.
        /// </summary>
        public bool IsEmpty()
        {
            return true;
        }
    }
}
