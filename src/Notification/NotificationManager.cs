/*
 * Wraps the UTNotifications manager and gates posting and scheduling on both the user's stored
 * preference and the device's notification setting. The constructor localizes the default title,
 * initializes the native manager and clears the badge and shown notifications. It then subscribes
 * to user preferences twice: the first value reconciles stored preferences with the device, and
 * every value pushes a changed preference to the device. _currentPreferences holds the last
 * accepted preferences and is what the posting checks read.
 */
using System.Collections.Generic;
using Domain.Model;
using Domain.Repository;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Log;
using UniRx;
using UTNotifications;

namespace Notification
{
    public class NotificationManager : INotificationManager
    {
        private readonly Manager _notificationsManager;
        /// <summary>
        /// Localized once in Initialize; later language changes do not alter _defaultTitle.
        /// </summary>
        private const string DefaultNotificationTitleKey = "TID_name_app_turbo";

        private string _defaultTitle;
        private readonly ILocalizationManager _localizationManager;
        private readonly IUserPreferencesRepository _userPreferencesRepository;
        private UserPreferences _currentPreferences;

        public NotificationManager(Manager notificationsManager, ILocalizationManager localizationManager, IUserPreferencesRepository userPreferencesRepository)
        {
            _notificationsManager = notificationsManager;
            _localizationManager = localizationManager;
            _userPreferencesRepository = userPreferencesRepository;
            Initialize();
        }

        private void Initialize()
        {
            _defaultTitle = _localizationManager.GetText(DefaultNotificationTitleKey);
            _notificationsManager.Initialize(false, 0, false);
            _notificationsManager.SetBadge(0);
            _notificationsManager.HideAllNotifications();
            
            // The one-shot subscription lets the device setting win at startup, while the ongoing
            // one lets later preference changes drive the device.
            _userPreferencesRepository.Get()
                .Take(1)
                .Subscribe(SyncPreferencesOnStart);

            _userPreferencesRepository.Get()
                .Subscribe(OnUpdatePreferences);
        }

        /// <summary>
        /// Example: the user turns notifications off while the device has them on, so the device is
        /// switched off; when both already agree nothing happens and _currentPreferences is left as
        /// it was.
        /// </summary>
        private void OnUpdatePreferences(UserPreferences userPreferences)
        {
            var notificationsAreEnabledInDevice = _notificationsManager.NotificationsEnabled();
            var preferencesSyncedWithDevice = notificationsAreEnabledInDevice == userPreferences.IsNotificationsActive;

            if (preferencesSyncedWithDevice) return;

            _currentPreferences = userPreferences;
            _notificationsManager.SetNotificationsEnabled(userPreferences.IsNotificationsActive);
        }

        /// <summary>
        /// At startup the device wins: e.g. stored preferences say active but the device has
        /// notifications off, so a copy with notifications off and every other field unchanged is
        /// stored back.
        /// </summary>
        private void SyncPreferencesOnStart(UserPreferences userPreferences)
        {
            _currentPreferences = userPreferences;

            var notificationsAreEnabledInDevice = _notificationsManager.NotificationsEnabled();
            var preferencesSyncedWithDevice = notificationsAreEnabledInDevice == userPreferences.IsNotificationsActive;

            if (preferencesSyncedWithDevice) return;

            _currentPreferences = new UserPreferences(
                userPreferences.IsMusicActive,
                notificationsAreEnabledInDevice,
                userPreferences.IsSoundActive,
                userPreferences.LanguageSelected,
                userPreferences.SoundVolume,
                userPreferences.MusicVolume);

            _userPreferencesRepository.Store(_currentPreferences);
        }

        /// <summary>
        /// Title-less overload; uses the default title cached at construction.
        /// </summary>
        public void PostLocalNotification(string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber)
        {
            PostLocalNotification(_defaultTitle, text, id, userData, notificationProfile, badgeNumber);
        }

        /// <summary>
        /// Posting needs both the stored preference and the device setting; otherwise the
        /// notification is dropped with a warning.
        /// </summary>
        public void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber)
        {
            if (NotificationsEnabled())
            {
                _notificationsManager.PostLocalNotification(title, text, id, userData, notificationProfile, badgeNumber);
                return;
            }

            DLog.Warning("Notifications are not enabled");
        }

        private bool NotificationsEnabled()
        {
            return _currentPreferences.IsNotificationsActive && _notificationsManager.NotificationsEnabled();
        }

        /// <summary>
        /// Same gating as posting, with the cached default title filling in.
        /// </summary>
        public void ScheduleLocalNotification(int triggerInSeconds,
            string text,
            int id,
            IDictionary<string, string> userData,
            string notificationProfile,
            int badgeNumber)
        {
            ScheduleLocalNotification(triggerInSeconds, _defaultTitle, text, id, userData, notificationProfile, badgeNumber);
        }

        public void ScheduleLocalNotification(int triggerInSeconds,
			string title,
			string text,
            int id,
            IDictionary<string, string> userData,
            string notificationProfile,
            int badgeNumber)
        {
            if (NotificationsEnabled())
            {
                _notificationsManager.ScheduleNotification(triggerInSeconds, title, text, id, userData, notificationProfile, badgeNumber);
                return;
            }

            DLog.Warning("Notifications are not enabled");
        }

        /// <summary>
        /// Cancelling and hiding check only the device setting, not the stored preference.
        /// </summary>
        public void CancelLocalNotification(int id)
        {
            if (_notificationsManager.NotificationsEnabled())
            {
                _notificationsManager.CancelNotification(id);
            }
        }

        public void HideAllNotifications()
        {
            if (_notificationsManager.NotificationsEnabled())
            {
                _notificationsManager.HideAllNotifications();
            }
        }

        public void HideNotification(int id)
        {
            if (_notificationsManager.NotificationsEnabled())
            {
                _notificationsManager.HideNotification(id);
            }
        }

        /// <summary>
        /// Badge reset is not gated, so it runs even with notifications disabled.
        /// </summary>
        public void ResetBadges()
        {
            _notificationsManager.SetBadge(0);
        }
    }
}
