// The host's entry point: starts the game server stand-in unless one answers, loads the start scene
// and runs the frame loop on the wall clock, reading commands from a file or standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Usage: dotnet run --project host [-- [--data FOLDER] [COMMAND-FILE]]. A second player is a
    /// second host with its own data folder.
    /// </summary>
    public static class Program
    {
        private const float FrameSeconds = 1f / 30f;
        // The longest frame the loop hands the game, as the player clamps a slow frame.
        private const float MaxFrameSeconds = 1f / 3f;

        public static int Main(string[] args)
        {
            string dataFolder = Scene.DefaultPersistentDataPath();
            string commandFile = null;
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    dataFolder = args[++i];
                }
                else
                {
                    commandFile = args[i];
                }
            }

            var settings = ServerSettings.Load();
            Server server = null;
            if (!Answers(settings.Port))
            {
                server = new Server(settings);
                server.Start();
            }

            var lines = new BlockingCollection<string>();
            var reader = commandFile != null ? new StreamReader(commandFile) : Console.In;
            new Thread(() =>
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            Console.WriteLine(Commands.Help);
            Scene.Load(dataFolder, "http://127.0.0.1:" + settings.Port + "/api");
            // The scene's test battle server listens where matchmaking sends the players.
            ApplicationContext.Get().BattleTestServer.UdpPort = int.Parse(settings.MultiplayerServerAddress.Split(':')[1]);
            var commands = new Commands(Console.Out);
            Run(commands, lines);

            Engine.Reset();
            if (server != null)
            {
                server.Stop();
            }
            return 0;
        }

        /// <summary>
        /// Runs frames paced to the wall clock; between frames it takes the next command once the
        /// frames or seconds the last one asked for have run.
        /// </summary>
        private static void Run(Commands commands, BlockingCollection<string> lines)
        {
            var clock = Stopwatch.StartNew();
            var lastFrame = clock.Elapsed.TotalSeconds;
            var framesToRun = 0;
            var runUntil = 0.0;
            while (!commands.Quit)
            {
                var now = clock.Elapsed.TotalSeconds;
                Engine.RunFrame(Math.Min((float)(now - lastFrame), MaxFrameSeconds));
                lastFrame = now;
                framesToRun--;

                string line;
                while (framesToRun <= 0 && clock.Elapsed.TotalSeconds >= runUntil && !commands.Quit &&
                       lines.TryTake(out line))
                {
                    commands.Execute(line);
                    framesToRun = commands.Frames;
                    runUntil = clock.Elapsed.TotalSeconds + commands.Seconds;
                }
                if (lines.IsCompleted && framesToRun <= 0 && clock.Elapsed.TotalSeconds >= runUntil)
                {
                    break;
                }

                var wait = FrameSeconds - (clock.Elapsed.TotalSeconds - lastFrame);
                if (wait > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
            }
        }

        private static bool Answers(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect("127.0.0.1", port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
