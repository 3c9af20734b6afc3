// Stand-in for the game's REST server: an HttpListener on 127.0.0.1 that hands each request to Game and logs it.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace GameServer
{
    /// <summary>
    /// Serves the game's REST endpoints under http://127.0.0.1:port/api until stopped.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly ServerSettings _settings;
        private readonly Game _game;
        private HttpListener _listener;
        private Thread _thread;
        private DateTime _started;

        /// <summary>
        /// Loads the game's data files named by the settings; nothing listens until Start.
        /// </summary>
        public Server(ServerSettings settings)
        {
            _settings = settings;
            _game = new Game(settings);
        }

        /// <summary>
        /// The URL to give the game as its REST URL setting.
        /// </summary>
        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + _settings.Port + "/api"; }
        }

        /// <summary>
        /// Starts listening; each request is answered on a pool thread (with 503 for the first
        /// UnavailableSeconds).
        /// </summary>
        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + _settings.Port + "/");
            _listener.Start();
            _started = DateTime.UtcNow;
            _thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            _thread.Start();
        }

        /// <summary>
        /// Stops listening; requests still waiting in matchmaking end with their wait.
        /// </summary>
        public void Stop()
        {
            if (_listener == null)
            {
                return;
            }
            _listener.Close();
            _thread.Join();
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // Close makes GetContext throw: the server is stopping.
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var status = 200;
            string json;
            try
            {
                if ((DateTime.UtcNow - _started).TotalSeconds < _settings.UnavailableSeconds)
                {
                    throw new ApiException(503, "Unavailable");
                }
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                json = _game.Handle(request.HttpMethod, request.Url.AbsolutePath, request.QueryString, request.Headers, body);
            }
            catch (ApiException e)
            {
                status = e.Status;
                json = JsonConvert.SerializeObject(new { error = e.Message });
            }
            catch (JsonException e)
            {
                status = 400;
                json = JsonConvert.SerializeObject(new { error = e.Message });
            }
            catch (Exception e)
            {
                status = 500;
                json = JsonConvert.SerializeObject(new { error = e.Message });
            }
            Console.WriteLine("GameServer: {0} {1} -> {2}", request.HttpMethod, request.Url.AbsolutePath, status);
            try
            {
                var bytes = Encoding.UTF8.GetBytes(json);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away or the server stopped; nobody is left to answer.
            }
        }
    }
}
