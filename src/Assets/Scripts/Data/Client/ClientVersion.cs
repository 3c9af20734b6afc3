namespace Assets.Scripts.Data.Client
{
    /// <summary>
    /// The build's version and the platform it runs on, sent with the server calls that check them.
    /// </summary>
    public class ClientVersion
    {
        private readonly string _version;
        private readonly string _platform;

        public ClientVersion(string version, string platform)
        {
            _version = version;
            _platform = platform;
        }

        public string GetVersion()
        {
            return _version;
        }

        public string GetPlatform()
        {
            return _platform;
        }
    }
}
