using System;

namespace Assets.Scripts.Utils.Log
{
    /// <summary>
    /// Where DLog sends its messages: the console, the engine's logger or nowhere.
    /// </summary>
    public interface ILogStrategy
    {
        void Log(string message);

        void Log(string tag, string message);

        void LogFormat(string format, params object[] arguments);

        void Warning(string message);

        void Warning(string tag, string message);

        void WarningFormat(string format, params object[] arguments);

        void Error(string message);

        void Error(string tag, string message);

        void ErrorFormat(string format, params object[] arguments);

        void Exception(Exception exception);
    }
}
