#pragma warning disable 618
using System;
using System.IO;
using Newtonsoft.Json;

namespace Assets.Scripts.Utils
{
    [Obsolete("Implement ApplicationSettings with StorageDao")]
    public class DataStorageUtil
    {   
        public const string PROD_URL = "https://api.quiz-game.example/api";
        private const string FILE_URL_STORAGE = "UrlInfoRest2.dat";
        private const string FILE_MULTIPLAYER_URL_STORAGE = "MultiplayerUrl.dat";
        private static readonly FileIOController<UrlInfo> _restUrlIO = new FileIOController<UrlInfo>(FILE_URL_STORAGE);
        private static readonly FileIOController<UrlInfo> _multiplayerUrlIO = new FileIOController<UrlInfo>(FILE_MULTIPLAYER_URL_STORAGE);

        public static void SaveRestUrl(string persistentDataPath, string url)
        {
            _restUrlIO.SaveData(persistentDataPath, new UrlInfo{url = url});
        }

        public static string LoadRestUrl(string persistentDataPath)
        {
            // The default is kept when the file is absent, is not valid JSON, or holds a JSON
            // null. A stored object whose url is null still returns null.
            var url = PROD_URL;
            var urlInfo = _restUrlIO.LoadData(persistentDataPath);
            
            if (urlInfo != null)
            {
                url = urlInfo.url;
            }

            return url;
        }

        public static void SaveMultiplayerUrl(string persistentDataPath, string url)
        {
            _multiplayerUrlIO.SaveData(persistentDataPath, new UrlInfo{url = url});
        }

        private class FileIOController<T>
        {
            private readonly string _fileName;

            public FileIOController(string fileName)
            {
                _fileName = fileName;
            }

            public void SaveData(string persistentDataPath, T data)
            {
                var json = JsonConvert.SerializeObject(data);
                // Overwrites the whole file each time; IO errors are not caught here.
                File.WriteAllText(Path.Combine(persistentDataPath, _fileName), json);
            }

            public T LoadData(string persistentDataPath)
            {
                T t;
            
                t = default(T);

                var pathUrl = Path.Combine(persistentDataPath, _fileName);
            
                if (File.Exists(pathUrl))
                {
                    // Only parse errors are swallowed and treated like an absent file; read errors
                    // from File still propagate.
                    try
                    {
                        t = JsonConvert.DeserializeObject<T>(File.ReadAllText(pathUrl));
                    }
                    catch (JsonException)
                    {
                        t = default(T);
                    }
                }

                return t;
            }
        }
    }
}
#pragma warning restore 618
