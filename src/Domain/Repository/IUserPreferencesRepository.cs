using System;
using Domain.Model;

namespace Domain.Repository
{
    /// <summary>
    /// The player's sound, music and notification preferences, kept locally.
    /// </summary>
    public interface IUserPreferencesRepository
    {
        IObservable<UserPreferences> Get();

        void Store(UserPreferences updatedPreferences);
    }
}
