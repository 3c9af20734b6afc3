/*
 * Clears the app's badge and shown notifications whenever the application regains focus, using the
 * notification manager fetched from the application context in Start.
 */
using UnityEngine;

namespace Notification
{
    public class NotificationBehavior : MonoBehaviour
    {
        private INotificationManager _notificationManager;

        public void Start()
        {
            _notificationManager = ApplicationContext.Get().GetApplicationComponent().GetNotificationManager();
        }

        public void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                return;
            }

            ResetNotifications();
        }

        private void ResetNotifications()
        {
            // Focus events that arrive before Start has fetched the manager are ignored.
            if (_notificationManager == null) return;

            _notificationManager.ResetBadges();
            _notificationManager.HideAllNotifications();
        }
    }
}
