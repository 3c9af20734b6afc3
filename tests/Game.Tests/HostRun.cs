using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The host's scene in this process with its own game server stand-in and data folder, run in
    /// simulated time: frames of a fixed length, no waiting.
    /// </summary>
    public sealed class HostRun : IDisposable
    {
        public const float FrameSeconds = 1f / 30f;

        private readonly StringWriter _output = new StringWriter();

        public HostRun(Action<ServerSettings> configure = null, string dataFolder = null)
        {
            Engine.Reset();
            Contexts.sharedInstance = new Contexts();
            Settings = ServerSettings.Load();
            Settings.Port = FreePort();
            if (configure != null)
            {
                configure(Settings);
            }
            Server = new Server(Settings);
            Server.Start();
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
            Commands = new Commands(_output);
            Scene.Load(DataFolder, Server.BaseUrl);
        }

        public ServerSettings Settings { get; private set; }
        public Server Server { get; private set; }
        public string DataFolder { get; private set; }
        public Commands Commands { get; private set; }

        /// <summary>
        /// What the commands printed so far.
        /// </summary>
        public string Output
        {
            get { return _output.ToString(); }
        }

        /// <summary>
        /// Quits the host and starts it again on the same data folder and server, as a player who
        /// restarts the game.
        /// </summary>
        public void Restart()
        {
            Engine.Reset();
            Contexts.sharedInstance = new Contexts();
            Scene.Load(DataFolder, Server.BaseUrl);
        }

        public void RunSeconds(float seconds)
        {
            for (var time = 0f; time < seconds; time += FrameSeconds)
            {
                Engine.RunFrame(FrameSeconds);
            }
        }

        /// <summary>
        /// Runs the host's commands in order, letting the game run the frames and seconds they ask.
        /// </summary>
        public void Do(params string[] lines)
        {
            foreach (var line in lines)
            {
                Commands.Execute(line);
                for (var frame = 0; frame < Commands.Frames; frame++)
                {
                    Engine.RunFrame(FrameSeconds);
                }
                RunSeconds(Commands.Seconds);
            }
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after the given seconds of game time.
        /// </summary>
        public void RunUntil(Func<bool> condition, float seconds, string what)
        {
            for (var time = 0f; !condition(); time += FrameSeconds)
            {
                Assert.True(time < seconds, what + " did not happen within " + seconds + " s:\n" + Screens());
                Engine.RunFrame(FrameSeconds);
            }
        }

        /// <summary>
        /// Runs frames until that screen is open, failing after 10 s of game time.
        /// </summary>
        public void RunUntilOpen(string screen)
        {
            RunUntil(() => IsOpen(screen), 10, "the " + screen);
        }

        /// <summary>
        /// The host's screen print.
        /// </summary>
        public string Screens()
        {
            var print = new StringWriter();
            new Commands(print).PrintScreens();
            return print.ToString();
        }

        public static bool IsOpen(string screen)
        {
            return Engine.Objects.Any(o => o.name == screen + "(Clone)" && o.activeInHierarchy);
        }

        public void Dispose()
        {
            Engine.Reset();
            Server.Stop();
            if (Directory.Exists(DataFolder))
            {
                Directory.Delete(DataFolder, true);
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
