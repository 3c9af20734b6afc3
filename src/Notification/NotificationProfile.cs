/*
 * Holds the profile name passed to the notification backend with each notification.
 */
namespace Notification
{
    public class NotificationProfile
    {
        public const string TurboProfile = "preguntadosturbo";
    }
}
