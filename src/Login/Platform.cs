/*
 * Enumerates three platform values: ANDROID, IOS and UNITY.
 */
namespace Login
{
    public enum Platform
    {
        ANDROID, IOS, UNITY
    }
}
