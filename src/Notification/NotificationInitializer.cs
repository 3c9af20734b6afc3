/*
 * Resets the app's scheduled local notifications each time Initialize runs. Three re-engagement
 * reminders are cancelled and scheduled again relative to now. The crown chest reminder is
 * cancelled and rescheduled to fire when that chest board's cooldown ends. Texts are localized at
 * scheduling time, and every notification uses the TurboProfile profile and a badge of one.
 */
using Domain.Model.Chest;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Localization;

namespace Notification
{
    public class NotificationInitializer : INotificationInitializer
    {
        private readonly ILocalizationManager _localizationManager;
        private readonly IChestBoardRespository _chestboardRepository;
        private readonly INotificationManager _notificationManager;

        /// <summary>
        /// Delays in seconds: 86400 is one day, 259200 is three days (3 × 86400) and 604800 is
        /// seven days (7 × 86400).
        /// </summary>
        private const int ReangagementDay1Time = 86400;
        private const int ReangagementDay3Time = 259200;
        private const int ReangagementDay7Time = 604800;

        public NotificationInitializer(
            ILocalizationManager localizationManager,
            IChestBoardRespository chestBoardRespository, 
            INotificationManager notificationManager)
        {
            _localizationManager = localizationManager;
            _chestboardRepository = chestBoardRespository;
            _notificationManager = notificationManager;
        }

        public void Initialize()
        {
            // Because each reminder is cancelled before it is rescheduled, calling this on every
            // start pushes the reminders forward instead of stacking duplicates.
            SetReengagementNotifications();
            SetCrownBoardNotifications();
        }

        private void SetCrownBoardNotifications()
        {
            _notificationManager.CancelLocalNotification(NotificationTypes.ChestCrown.Id);
            var crownChestBoard = _chestboardRepository.GetChestBoard(ChestBoardType.Crown);
            // A cooldown of zero or less means the chest is already available, so no reminder is
            // set; e.g. 3600 seconds left schedules the notice an hour from now.
            if (crownChestBoard.CoolDownRemainingInSeconds > 0)
            {
                _notificationManager.ScheduleLocalNotification(
                    crownChestBoard.CoolDownRemainingInSeconds,
                    _localizationManager.GetText(NotificationTypes.ChestCrown.LocalizationKey),
                    NotificationTypes.ChestCrown.Id,
                    null,
                    NotificationProfile.TurboProfile,
                    1);
            }
        }

        private void SetReengagementNotifications()
        {
            // Ids come from NotificationTypes, so each cancel and schedule pair refers to the same
            // notification slot.
            _notificationManager.CancelLocalNotification(NotificationTypes.ReEngagement1.Id);
            _notificationManager.CancelLocalNotification(NotificationTypes.ReEngagement3.Id);
            _notificationManager.CancelLocalNotification(NotificationTypes.ReEngagement7.Id);

            _notificationManager.ScheduleLocalNotification(
                ReangagementDay1Time,
                _localizationManager.GetText(NotificationTypes.ReEngagement1.LocalizationKey),
                NotificationTypes.ReEngagement1.Id,
                null,
                NotificationProfile.TurboProfile,
                1);

            _notificationManager.ScheduleLocalNotification(
                ReangagementDay3Time,
                _localizationManager.GetText(NotificationTypes.ReEngagement3.LocalizationKey),
                NotificationTypes.ReEngagement3.Id,
                null,
                NotificationProfile.TurboProfile,
                1);

            _notificationManager.ScheduleLocalNotification(
                ReangagementDay7Time,
                _localizationManager.GetText(NotificationTypes.ReEngagement7.LocalizationKey),
                NotificationTypes.ReEngagement7.Id,
                null,
                NotificationProfile.TurboProfile,
                1);
        }
    }
}
