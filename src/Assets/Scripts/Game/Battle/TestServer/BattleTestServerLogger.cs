/*
 * Logging sink for the battle test server, taking exceptions and plain messages.
 */
using System;

namespace Assets.Scripts.Game.Battle.TestServer
{
    public interface BattleTestServerLogger
    {
        void LogException(Exception ex);

        void Log(string s);
    }
}
