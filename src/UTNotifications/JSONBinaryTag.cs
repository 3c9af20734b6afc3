/*
 * Seven tags, valued 1 to 7, distinguishing arrays, classes and typed values.
 */
namespace UTNotifications
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
