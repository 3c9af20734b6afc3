// Runs the game server stand-in alone: dotnet run --project stubs/GameServer -- [--port N]
using System;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Starts the server with Data/settings.json (and --port) and serves until Ctrl+C.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var settings = ServerSettings.Load();
            for (var i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    settings.Port = int.Parse(args[i + 1]);
                }
            }
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            using (var server = new Server(settings))
            {
                server.Start();
                Console.WriteLine("GameServer: serving {0} (Ctrl+C stops)", server.BaseUrl);
                stop.Wait();
            }
        }
    }
}
