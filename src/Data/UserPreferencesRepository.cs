/*
 * Exposes user preferences as a reactive property that starts from stored values, or from Default
 * when none are stored, and writes every value it takes back to storage. The property is created
 * lazily by the first Get or Store. Store sets its value, which notifies subscribers and triggers
 * the save.
 */
using System;
using Data.Dao;
using Data.Model.Responses;
using Domain.Model;
using Domain.Repository;
using UniRx;

namespace Data
{
    public class UserPreferencesRepository : IUserPreferencesRepository
    {
        /// <summary>
        /// Going by the argument order used when loading below, this means music, notifications and
        /// sound all on, Language.es, and both volumes at 0.8f.
        /// </summary>
        public static readonly UserPreferences Default = new UserPreferences(true, true, true, Language.es, 0.8f, 0.8f);

        private ReactiveProperty<UserPreferences> _prefs;
        private readonly IStorageDao<UserPreferencesResponse> _storage;

        public UserPreferencesRepository(IStorageDao<UserPreferencesResponse> storageDao)
        {
            _storage = storageDao;
        }

        public IObservable<UserPreferences> Get()
        {
            return _prefs ?? InitializePrefs();
        }

        public void Store(UserPreferences updatedPreferences)
        {
            // Creating the property first lets a Store that comes before any Get still start from
            // stored values and attach the save handler.
            if (_prefs == null)
            {
                InitializePrefs();
            }
            _prefs.Value = updatedPreferences;
        }

        private IObservable<UserPreferences> InitializePrefs()
        {
            var prefs = Default;
            if (_storage.Exists())
            {
                var stored = _storage.Get();
                prefs = new UserPreferences(stored.IsMusicActive, stored.IsNotificationsActive, stored.IsSoundActive, stored.LanguageSelected, stored.SoundVolume, stored.MusicVolume);
            }
            _prefs = new ReactiveProperty<UserPreferences>(prefs);
            // UniRx ReactiveProperty emits its current value on subscribe, so this handler also
            // stores the initial preferences straight away, including Default when nothing was
            // stored.
            _prefs.Subscribe((updatedPreferences) =>
            {
                var storedPrefs = new UserPreferencesResponse()
                {
                    IsMusicActive = updatedPreferences.IsMusicActive,
                    IsSoundActive = updatedPreferences.IsSoundActive,
                    IsNotificationsActive = updatedPreferences.IsNotificationsActive,
                    LanguageSelected = updatedPreferences.LanguageSelected,
                    MusicVolume = updatedPreferences.MusicVolume,
                    SoundVolume = updatedPreferences.SoundVolume
                };
                _storage.Store(storedPrefs);
            });

            return _prefs;
        }
    }
}
