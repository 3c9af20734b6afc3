/*
 * No-op INotificationManager: every call is accepted and discarded, so code that posts, schedules,
 * cancels or hides notifications can run without a notification backend. The title-less overloads
 * default to no user data, the TurboProfile profile and a badge count of one, so callers may omit
 * those arguments.
 */
using System.Collections.Generic;

namespace Notification
{
    public class DummyNotificationManager : INotificationManager
    {
        public void PostLocalNotification(
			string title,
            string text,
            int id,
            IDictionary<string, string> userData,
            string notificationProfile,
            int badgeNumber)
        {
        }

        public void PostLocalNotification(
            string text,
			int id,
			IDictionary<string, string> userData = null,
            string notificationProfile = NotificationProfile.TurboProfile,
            int badgeNumber = 1)
        {
        }

        public void ScheduleLocalNotification(
            int triggerInSeconds,
            string text,
            int id,
            IDictionary<string, string> userData = null,
            string notificationProfile = NotificationProfile.TurboProfile,
            int badgeNumber = 1)
        {
        }

        public void ScheduleLocalNotification(
            int triggerInSeconds,
			string title,
			string text,
            int id,
            IDictionary<string, string> userData,
            string notificationProfile,
            int badgeNumber)
        {
        }

        /// <summary>
        /// Nothing is ever stored, so there is nothing to cancel or hide.
        /// </summary>
        public void CancelLocalNotification(int id)
        {
        }

        public void HideAllNotifications()
        {
        }

        public void HideNotification(int id)
        {
        }

        public void ResetBadges()
        {
        }
    }
}
