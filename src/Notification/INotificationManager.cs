/*
 * Posts, schedules, cancels and hides local notifications and resets badges. Each post or schedule
 * call takes an integer id, the same key that CancelLocalNotification and HideNotification accept.
 * The overloads differ in whether they take a title and a delay in seconds.
 */
using System.Collections.Generic;

namespace Notification
{
    public interface INotificationManager
    {
        /// <summary>
        /// These optional-argument defaults (no user data, a fixed profile string, badge number 1)
        /// are the ones used for calls made through an INotificationManager reference, whatever the
        /// implementing class declares.
        /// </summary>
        void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = "preguntadosturbo", int badgeNumber = 1);

        void PostLocalNotification(string text, int id, IDictionary<string, string> userData = null, string notificationProfile = "preguntadosturbo", int badgeNumber = 1);

        void ScheduleLocalNotification(int triggerInSeconds, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = "preguntadosturbo", int badgeNumber = 1);

        void ScheduleLocalNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = "preguntadosturbo", int badgeNumber = 1);

        void CancelLocalNotification(int id);

        void HideAllNotifications();

        void HideNotification(int id);

        void ResetBadges();
    }
}
