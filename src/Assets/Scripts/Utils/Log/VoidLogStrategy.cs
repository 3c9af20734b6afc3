/*
 * Null-object logging strategy whose members all do nothing, discarding every message and
 * exception. DLog installs it when given a null strategy, so it is also the way to switch logging
 * off.
 */
using System;

namespace Assets.Scripts.Utils.Log
{
    public class VoidLogStrategy : ILogStrategy
    {
        public void Log(string message)
        {

        }

        public void Log(string tag, string message)
        {
        }

        public void LogFormat(string format, params object[] arguments)
        {
        }

        public void Warning(string message)
        {
        }

        public void Warning(string tag, string message)
        {
        }

        public void WarningFormat(string format, params object[] arguments)
        {
        }

        public void Error(string message)
        {
        }

        public void Error(string tag, string message)
        {
        }

        public void ErrorFormat(string format, params object[] arguments)
        {
        }

        public void Exception(Exception exception)
        {
        }
    }
}
