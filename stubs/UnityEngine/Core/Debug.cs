// Stand-in for UnityEngine's Debug, ILogger and LogType: messages go to Console.Out with a level prefix.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Kind of a log message.
    /// </summary>
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    /// <summary>
    /// A logger as Unity's Debug.unityLogger exposes it.
    /// </summary>
    public interface ILogger
    {
        /// <summary>Logs a message.</summary>
        void Log(object message);

        /// <summary>Logs a message with a tag in front.</summary>
        void Log(string tag, object message);

        /// <summary>Logs a message of the given kind.</summary>
        void Log(LogType logType, object message);

        /// <summary>Logs a formatted message of the given kind.</summary>
        void LogFormat(LogType logType, string format, params object[] args);

        /// <summary>Logs a warning with a tag.</summary>
        void LogWarning(string tag, object message);

        /// <summary>Logs an error with a tag.</summary>
        void LogError(string tag, object message);

        /// <summary>Logs an exception.</summary>
        void LogException(Exception exception);
    }

    /// <summary>
    /// Writes log messages to Console.Out, each line starting with its level, e.g. "[Warning] ...".
    /// </summary>
    internal sealed class ConsoleLogger : ILogger
    {
        public void Log(object message)
        {
            Log(LogType.Log, message);
        }

        public void Log(string tag, object message)
        {
            Log(LogType.Log, tag + ": " + message);
        }

        public void Log(LogType logType, object message)
        {
            Console.Out.WriteLine("[" + logType + "] " + message);
        }

        public void LogFormat(LogType logType, string format, params object[] args)
        {
            Log(logType, string.Format(format, args));
        }

        public void LogWarning(string tag, object message)
        {
            Log(LogType.Warning, tag + ": " + message);
        }

        public void LogError(string tag, object message)
        {
            Log(LogType.Error, tag + ": " + message);
        }

        public void LogException(Exception exception)
        {
            Log(LogType.Exception, exception);
        }
    }

    /// <summary>
    /// Logging and debug drawing (drawing does nothing here).
    /// </summary>
    public static class Debug
    {
        /// <summary>The logger behind the Debug methods.</summary>
        public static ILogger unityLogger { get; } = new ConsoleLogger();

        /// <summary>Logs a message.</summary>
        public static void Log(object message)
        {
            unityLogger.Log(LogType.Log, message);
        }

        /// <summary>Logs a formatted message.</summary>
        public static void LogFormat(string format, params object[] args)
        {
            unityLogger.LogFormat(LogType.Log, format, args);
        }

        /// <summary>Logs a warning.</summary>
        public static void LogWarning(object message)
        {
            unityLogger.Log(LogType.Warning, message);
        }

        /// <summary>Logs an error.</summary>
        public static void LogError(object message)
        {
            unityLogger.Log(LogType.Error, message);
        }

        /// <summary>Logs an exception with its stack trace.</summary>
        public static void LogException(Exception exception)
        {
            unityLogger.LogException(exception);
        }

        /// <summary>Draws a line in the editor; nothing is drawn here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
