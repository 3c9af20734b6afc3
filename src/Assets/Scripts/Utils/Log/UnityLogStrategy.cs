/*
 * Adapts the logging strategy to a UnityEngine ILogger supplied at construction, mapping each
 * severity onto a LogType. Plain messages use Log with the matching LogType, and tagged ones use
 * the tag overloads. The Format variants pass the format and arguments through to LogFormat.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Utils.Log
{
    public class UnityLogStrategy : ILogStrategy
    {
        private readonly ILogger _logger;

        public UnityLogStrategy(ILogger logger)
        {
            _logger = logger;
        }

        public void Log(string message)
        {
            _logger.Log(message);
        }

        public void Log(string tag, string message)
        {
            // Uses ILogger's tag overload, which logs at the plain Log type.
            _logger.Log(tag, message);
        }

        public void LogFormat(string format, params object[] arguments)
        {
            _logger.LogFormat(LogType.Log, format, arguments);
        }

        public void Warning(string message)
        {
            _logger.Log(LogType.Warning, message);
        }

        public void Warning(string tag, string message)
        {
            _logger.LogWarning(tag, message);
        }

        public void WarningFormat(string format, params object[] arguments)
        {
            _logger.LogFormat(LogType.Warning, format, arguments);
        }

        public void Error(string message)
        {
            _logger.Log(LogType.Error, message);
        }

        public void Error(string tag, string message)
        {
            _logger.LogError(tag, message);
        }

        public void ErrorFormat(string format, params object[] arguments)
        {
            _logger.LogFormat(LogType.Error, format, arguments);
        }

        public void Exception(Exception exception)
        {
            _logger.LogException(exception);
        }
    }
}
