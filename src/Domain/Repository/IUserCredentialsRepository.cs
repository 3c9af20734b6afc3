using System;
using Assets.Scripts.Domain.Model;

namespace Domain.Repository
{
    /// <summary>
    /// The device's login credentials: kept locally, and got from the server by a social link.
    /// </summary>
    public interface IUserCredentialsRepository
    {
        IObservable<IUserCredentials> Get();

        void Store(IUserCredentials userCredentials);

        void Delete();

        bool HasCredentials();

        IObservable<IUserCredentials> SocialLink(string socialId, string socialProvider, string payload);
    }
}
