/*
 * Gives a user's id and token, plus an IsEmpty check on the credentials.
 */
namespace Assets.Scripts.Domain.Model
{
    public interface IUserCredentials
    {
        string GetUserId();

        string GetToken();

        bool IsEmpty();
    }
}
