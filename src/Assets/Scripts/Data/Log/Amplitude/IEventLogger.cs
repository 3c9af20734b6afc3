/*
 * Logs analytics events by EventName alone, with a key-value data map, or with a single string,
 * and sets named user properties.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Data.Log.Amplitude
{
    public interface IEventLogger
    {
        void LogEvent(EventName eventName);

        void LogEventWithListUserDataEvent(EventName eventName, IDictionary<string, object> dataMap);

        void LogEventWithUserData(EventName eventName, string userData);

        void LogUserProperty(UserPropertyName userPropertyName, string userProperty);
    }
}
