// Stand-in for UnityEngine.Networking's UnityWebRequest (old API names): real HTTP through one HttpClient, sent synchronously.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    /// <summary>
    /// One HTTP request. Send() performs it at once, so its answer is there before the next frame; an HTTP
    /// error status is an answer (isError stays false), only a network failure sets isError.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, UseCookies = false })
        {
            Timeout = TimeSpan.FromSeconds(60)
        };

        private readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();
        private readonly DownloadHandler _downloadHandler = new DownloadHandler();

        private UnityWebRequest(string url, string method, UploadHandler upload)
        {
            this.url = url;
            this.method = method;
            uploadHandler = upload;
        }

        /// <summary>The address the request goes to.</summary>
        public string url { get; set; }

        /// <summary>The HTTP method, such as GET, POST or PUT.</summary>
        public string method { get; set; }

        /// <summary>The body to send, or null for none.</summary>
        public UploadHandler uploadHandler { get; set; }

        /// <summary>Receives the answer's body.</summary>
        public DownloadHandler downloadHandler
        {
            get { return _downloadHandler; }
        }

        /// <summary>Whether Dispose also lets go of the upload handler.</summary>
        public bool disposeUploadHandlerOnDispose { get; set; }

        /// <summary>True when the request failed on the network (refused, timed out, unknown host).</summary>
        public bool isError { get; private set; }

        /// <summary>The network failure's message, or null.</summary>
        public string error { get; private set; }

        /// <summary>The HTTP status code of the answer; 0 before the answer or on a network failure.</summary>
        public long responseCode { get; private set; }

        /// <summary>Makes a GET request.</summary>
        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", null);
        }

        /// <summary>Makes a GET request for a texture (old API); it is a plain GET here.</summary>
        public static UnityWebRequest GetTexture(string uri)
        {
            return Get(uri);
        }

        /// <summary>Makes a POST request that sends the string as a UTF-8 form body.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            UploadHandler upload = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData));
            upload.ContentType = "application/x-www-form-urlencoded";
            return new UnityWebRequest(uri, "POST", upload);
        }

        /// <summary>Makes a PUT request that sends the string as UTF-8.</summary>
        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return new UnityWebRequest(uri, "PUT", new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData)));
        }

        /// <summary>Sets a request header; a later value for the same name replaces the earlier one.</summary>
        public void SetRequestHeader(string name, string value)
        {
            _headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            _headers.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Performs the request now (waiting up to 60 s) and returns an operation that is already done.</summary>
        public AsyncOperation Send()
        {
            using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url))
            {
                string contentType = uploadHandler == null ? null : uploadHandler.ContentType;
                foreach (KeyValuePair<string, string> header in _headers)
                {
                    if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        contentType = header.Value;
                    }
                    else
                    {
                        message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                if (uploadHandler != null && uploadHandler.Data != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.Data);
                    if (contentType != null)
                    {
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                }
                try
                {
                    using (HttpResponseMessage response = Client.Send(message))
                    {
                        responseCode = (long)response.StatusCode;
                        _downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    }
                }
                catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
                {
                    isError = true;
                    error = e is OperationCanceledException ? "Request timeout" : e.Message;
                    responseCode = 0;
                }
            }
            return new AsyncOperation { isDone = true };
        }

        /// <summary>Lets go of the request's handlers.</summary>
        public void Dispose()
        {
            if (disposeUploadHandlerOnDispose)
            {
                uploadHandler = null;
            }
        }
    }
}
