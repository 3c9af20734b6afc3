/*
 * Implements the logging strategy by writing to standard output, prefixing each line with a
 * severity in parentheses. Tagged overloads add the tag in brackets. The Format overloads run
 * string.Format before writing, so a bad format string throws FormatException from the logging
 * call.
 */
using System;

namespace Assets.Scripts.Utils.Log
{
    public class ConsoleLogger : ILogStrategy
    {
        private const string InfoTag = "INFO";
        private const string WarningTag = "WARNING";
        private const string ErrorTag = "ERROR";

        public void Log(string message)
        {
            Write(InfoTag, message);
        }

        public void Log(string tag, string message)
        {
            WriteWithTag(InfoTag, tag, message);
        }

        public void LogFormat(string format, params object[] arguments)
        {
            Write(InfoTag, string.Format(format, arguments));
        }

        public void Warning(string message)
        {
            Write(WarningTag, message);
        }

        public void Warning(string tag, string message)
        {
            WriteWithTag(WarningTag, tag, message);
        }

        public void WarningFormat(string format, params object[] arguments)
        {
            Write(WarningTag, string.Format(format, arguments));
        }

        public void Error(string message)
        {
            Write(ErrorTag, message);
        }

        public void Error(string tag, string message)
        {
            WriteWithTag(ErrorTag, tag, message);
        }

        public void ErrorFormat(string format, params object[] arguments)
        {
            Write(ErrorTag, string.Format(format, arguments));
        }

        public void Exception(Exception exception)
        {
            // Writes the exception's string form without a severity prefix.
            Console.WriteLine(exception);
        }

        private void Write(string severity, string message)
        {
            // For example, Warning("low memory") prints (WARNING) low memory.
            Console.WriteLine("({0}) {1}", severity, message);
        }

        private void WriteWithTag(string severity, string tag, string message)
        {
            // For example, Error("Net", "timeout") prints (ERROR) [Net]: timeout.
            Console.WriteLine("({0}) [{1}]: {2}", severity, tag, message);
        }
    }
}
