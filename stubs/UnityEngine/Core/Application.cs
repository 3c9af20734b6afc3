// Stand-in for UnityEngine's Application, RuntimePlatform, Screen, SystemInfo and Network: values the host sets.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Platforms the game can run on.
    /// </summary>
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    /// <summary>
    /// Facts about the running application, set by the host.
    /// </summary>
    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPersistentData");

        /// <summary>Folder for the game's saved files, made when missing; the host sets it (default: a folder under the temp path).</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        /// <summary>The platform the game runs on; LinuxPlayer unless set.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>Opens a web page; here it only logs "OpenURL: url".</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    /// <summary>
    /// Size and density of the screen; the host may set the size.
    /// </summary>
    public static class Screen
    {
        /// <summary>Default width in pixels (a portrait phone).</summary>
        internal const int DefaultWidth = 1080;

        /// <summary>Default height in pixels.</summary>
        internal const int DefaultHeight = 1920;

        /// <summary>Width in pixels.</summary>
        public static int width { get; set; } = DefaultWidth;

        /// <summary>Height in pixels.</summary>
        public static int height { get; set; } = DefaultHeight;

        /// <summary>Dots per inch.</summary>
        public static float dpi
        {
            get { return 420f; }
        }
    }

    /// <summary>
    /// Facts about the device.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>A stable id of this device, derived from the persistent data path (one folder, one device).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.GetFullPath(Application.persistentDataPath);
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(path));
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }

    /// <summary>
    /// The old networking API; only the local address is used.
    /// </summary>
    public static class Network
    {
        /// <summary>This machine as a network player.</summary>
        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(); }
        }
    }

    /// <summary>
    /// A network player of the old networking API.
    /// </summary>
    public struct NetworkPlayer
    {
        /// <summary>The local address, always "127.0.0.1" here.</summary>
        public string ipAddress
        {
            get { return "127.0.0.1"; }
        }
    }
}
