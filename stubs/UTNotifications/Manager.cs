// Stand-in for UTNotifications' Manager: keeps in memory and logs what is posted, scheduled, cancelled and hidden.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UTNotifications
{
    /// <summary>
    /// The local notifications manager. Nothing reaches the device: each call is kept and written to the console.
    /// </summary>
    public class Manager
    {
        private static readonly Manager TheManager = new Manager();

        private readonly Dictionary<int, string> _scheduled = new Dictionary<int, string>();
        private bool _enabled = true;
        private int _badge;

        private Manager()
        {
        }

        /// <summary>The one manager.</summary>
        public static Manager Instance
        {
            get { return TheManager; }
        }

        /// <summary>The ids of the notifications scheduled and not cancelled, in ascending order.</summary>
        public IList<int> ScheduledIds
        {
            get { return _scheduled.Keys.OrderBy(id => id).ToList(); }
        }

        /// <summary>Starts the manager; it always succeeds.</summary>
        public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
        {
            Console.WriteLine("Notifications: initialized");
            return true;
        }

        /// <summary>Whether notifications are on (true until switched off).</summary>
        public bool NotificationsEnabled()
        {
            return _enabled;
        }

        /// <summary>Switches notifications on or off.</summary>
        public void SetNotificationsEnabled(bool enabled)
        {
            _enabled = enabled;
            Console.WriteLine("Notifications: " + (enabled ? "enabled" : "disabled"));
        }

        /// <summary>Sets the number on the app icon.</summary>
        public void SetBadge(int badgeNumber)
        {
            _badge = badgeNumber;
            Console.WriteLine("Notifications: badge " + _badge);
        }

        /// <summary>Shows a notification now.</summary>
        public void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber)
        {
            Console.WriteLine("Notifications: posted " + id + ": " + title + " - " + text);
        }

        /// <summary>Schedules a notification to show after the given number of seconds.</summary>
        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber)
        {
            _scheduled[id] = title;
            Console.WriteLine("Notifications: scheduled " + id + " in " + triggerInSeconds + " s: " + title + " - " + text);
        }

        /// <summary>Cancels a scheduled notification.</summary>
        public void CancelNotification(int id)
        {
            _scheduled.Remove(id);
            Console.WriteLine("Notifications: cancelled " + id);
        }

        /// <summary>Hides a shown notification.</summary>
        public void HideNotification(int id)
        {
            Console.WriteLine("Notifications: hid " + id);
        }

        /// <summary>Hides every shown notification.</summary>
        public void HideAllNotifications()
        {
            Console.WriteLine("Notifications: hid all");
        }
    }
}
