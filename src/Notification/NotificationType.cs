/*
 * Defines the app's notification kinds, each pairing a numeric id, used to schedule and cancel it,
 * with the localization key of its text. The ids are distinct, so cancelling one kind leaves the
 * others scheduled.
 */
namespace Notification
{
    public class NotificationTypes
    {
        public static readonly NotificationType ReEngagement1 = new NotificationType(1, "TID_noti_day_one");
        public static readonly NotificationType ReEngagement3 = new NotificationType(10, "TID_noti_day_three");
        public static readonly NotificationType ReEngagement7 = new NotificationType(20, "TID_noti_day_seven");

        public static readonly NotificationType ChestCrown = new NotificationType(30, "TID_noti_box_crown_available_again");
    }

    public class NotificationType
    {
        public int Id { get; private set; }
        public string LocalizationKey { get; private set; }

        public NotificationType(int id, string key)
        {
            Id = id;
            LocalizationKey = key;
        }
    }
}
