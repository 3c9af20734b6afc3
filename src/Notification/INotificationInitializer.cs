/*
 * Single-method contract whose Initialize call sets up the notification system.
 */
namespace Notification
{
    public interface INotificationInitializer
    {
        void Initialize();
    }
}
