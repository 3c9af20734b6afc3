/*
 * Static logging facade: every call is forwarded to one static strategy, a ConsoleLogger until
 * SetLogStrategy replaces it. Because the strategy is shared, a replacement affects all later
 * calls from every caller.
 */
using System;

namespace Assets.Scripts.Utils.Log
{
    public static class DLog
    {
        private static ILogStrategy _logStrategy = new ConsoleLogger();

        public static void SetLogStrategy(ILogStrategy logStrategy)
        {
            // Null is turned into a VoidLogStrategy, so the forwarding methods never dereference
            // null. Passing null therefore silences logging instead of failing.
            if(logStrategy == null)
            {
                logStrategy = new VoidLogStrategy();
            }
            _logStrategy = logStrategy;
        }
        
        public static void Info(string message)
        {
            _logStrategy.Log(message);
        }

        public static void Info(string tag, string message)
        {
            _logStrategy.Log(tag, message);
        }

        /// <summary>
        /// Formatting happens inside the strategy, so a VoidLogStrategy skips string.Format
        /// altogether.
        /// </summary>
        public static void InfoFormat(string format, params object[] arguments)
        {
            _logStrategy.LogFormat(format, arguments);
        }

        public static void Warning(string message)
        {
            _logStrategy.Warning(message);
        }

        public static void Warning(string tag, string message)
        {
            _logStrategy.Warning(tag, message);
        }

        public static void WarningFormat(string format, params object[] arguments)
        {
            _logStrategy.WarningFormat(format, arguments);
        }

        public static void Error(string message)
        {
            _logStrategy.Error(message);
        }

        public static void Error(string tag, string message)
        {
            _logStrategy.Error(tag, message);
        }

        public static void ErrorFormat(string format, params object[] arguments)
        {
            _logStrategy.ErrorFormat(format, arguments);
        }

        public static void Exception(Exception exception)
        {
            _logStrategy.Exception(exception);
        }
    }
}
