/*
 * Sends analytics events and user properties to the Amplitude SDK singleton, using the enum value
 * names as event and property keys. The constructor initializes the singleton with the given key
 * and turns off the SDK's own logging.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Data.Log.Amplitude
{
    public class AmplitudeEventLogger : IEventLogger
    {
        public AmplitudeEventLogger(string amplitudeKey)
        {
            global::Amplitude amplitude = global::Amplitude.Instance;
            amplitude.logging = false;
            amplitude.init(amplitudeKey);
        }

        public void LogEvent(EventName eventName)
        {
            global::Amplitude.Instance.logEvent(eventName.ToString());
        }

        public void LogEventWithListUserDataEvent(EventName eventName, IDictionary<string, object> dataMap)
        {
            global::Amplitude.Instance.logEvent(eventName.ToString(), dataMap);
        }

        /// <summary>
        /// Wraps a single string in a map whose key is the event name itself; for example, event X
        /// with value "v" sends {"X": "v"}.
        /// </summary>
        public void LogEventWithUserData(EventName eventName, string userData)
        {
            IDictionary<string, object> data = new Dictionary<string, object>();
            data.Add(eventName.ToString(), userData);
            global::Amplitude.Instance.logEvent(eventName.ToString(),data);
        }

        public void LogUserProperty(UserPropertyName userPropertyName, string userProperty)
        {
            global::Amplitude.Instance.setUserProperty(userPropertyName.ToString(), userProperty);
        }
    }
}
