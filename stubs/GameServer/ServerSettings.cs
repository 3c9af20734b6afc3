// Settings of the game server stand-in (not of the game): read from Data/settings.json or made in code.
using System;
using System.IO;
using Newtonsoft.Json;

namespace GameServer
{
    /// <summary>
    /// Port, multiplayer address, matchmaking wait, lowest accepted client version, session lifetime,
    /// a time down after start and the folder of the game's data files.
    /// </summary>
    public class ServerSettings
    {
        /// <summary>
        /// Port on 127.0.0.1; the game's REST URL is http://127.0.0.1:Port/api.
        /// </summary>
        public int Port = 5080;

        /// <summary>
        /// The multiplayer server address ("host:port") that matchmaking hands out.
        /// </summary>
        public string MultiplayerServerAddress = "127.0.0.1:8999";

        /// <summary>
        /// Seconds a matchmaking request waits for a second player before it gets a bot.
        /// </summary>
        public int MatchmakingWaitSeconds = 5;

        /// <summary>
        /// Lowest client version (dotted numbers) that GET /versions accepts; older ones get 403.
        /// </summary>
        public string MinClientVersion = "1.0.0";

        /// <summary>
        /// Seconds a session lasts after login; 0 means it never expires.
        /// </summary>
        public int SessionLifetimeSeconds;

        /// <summary>
        /// Seconds after start during which every request gets 503, as a server that is down.
        /// </summary>
        public int UnavailableSeconds;

        /// <summary>
        /// New players start as if they had played the tutorial: no tutorial board, a username.
        /// </summary>
        public bool NewPlayersSkipTutorial;

        /// <summary>
        /// Crowns a new player starts with; a full row puts a ready crown chest on the crown board.
        /// </summary>
        public int NewPlayersCrowns;

        /// <summary>
        /// Folder of the data files; by default Data beside the assembly.
        /// </summary>
        [JsonIgnore]
        public string DataDirectory = Path.Combine(AppContext.BaseDirectory, "Data");

        /// <summary>
        /// Reads settings.json from the given data folder (or the default one) over the defaults.
        /// </summary>
        public static ServerSettings Load(string dataDirectory = null)
        {
            var settings = new ServerSettings();
            if (dataDirectory != null)
            {
                settings.DataDirectory = dataDirectory;
            }
            var file = Path.Combine(settings.DataDirectory, "settings.json");
            if (File.Exists(file))
            {
                JsonConvert.PopulateObject(File.ReadAllText(file), settings);
            }
            return settings;
        }
    }
}
