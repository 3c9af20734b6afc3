/*
 * Gathers a URL, query parameters, headers and an optional JSON body, then yields a
 * UnityWebRequest. The verb call creates the request: Get and Texture create it immediately from
 * the URI, while Post and Put invoke delegates that Body stores, so Body must be called before
 * Post or Put. Build applies the headers to the request created by the last verb call, so a verb
 * call must come before Build. Params must be added before the verb call, because the URI is
 * computed when the request is created.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;

namespace Assets.Scripts.data
{
    public class WebRequestBuilder
    {
        /// <summary>
        /// Both dictionaries use Add, so adding the same parameter or header key twice throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, string> requestParams;
        private Dictionary<string, string> headers;
        /// <summary>
        /// Null until Body assigns them; Post and Put invoke them directly.
        /// </summary>
        private Func<UnityWebRequest> PutRequestType;
        private Func<UnityWebRequest> PostRequestType;
        private UnityWebRequest unityRequest;
        private string Uri;

        public WebRequestBuilder(string baseUrl, string path)
        {
            Uri = baseUrl + path;
            requestParams = new Dictionary<string, string>();
            headers = new Dictionary<string, string>();
        }

        private string BuildUri()
        {
            UriBuilder builder = new UriBuilder(Uri);
            builder = PlaceParameters(builder, requestParams);

            return builder.Uri.ToString();
        }

        private UnityWebRequest PlaceHeaders(UnityWebRequest unityRequest, Dictionary<string, string> headers)
        {
            foreach (var header in headers)
            {
                unityRequest.SetRequestHeader(header.Key, header.Value);
            }

            return unityRequest;
        }

        /// <summary>
        /// Appends params after any existing query; for example, "…/q?a=1" with Param("b","2")
        /// becomes "a=1&amp;b=2". Keys and values are appended as given.
        /// </summary>
        private UriBuilder PlaceParameters(UriBuilder builder, Dictionary<string, string> @params)
        {
            // UriBuilder.Query returns the query with a leading '?', which is trimmed so it is not
            // doubled when the query is assigned back.
            StringBuilder query = new StringBuilder(builder.Query.TrimStart('?'));
            foreach (var param in @params)
            {
                if (query.Length > 0)
                {
                    query.Append('&');
                }
                query.Append(param.Key + "=" + param.Value);
            }

            // With no params the parsed query is left untouched.
            if (@params.Count > 0)
            {
                builder.Query = query.ToString();
            }

            return builder;
        }

        public WebRequestBuilder Header(string key, string value)
        {
            headers.Add(key, value);
            return this;
        }

        public WebRequestBuilder Texture()
        {
            unityRequest = UnityWebRequest.GetTexture(BuildUri());
            return this;
        }

        public WebRequestBuilder Get()
        {
            unityRequest = UnityWebRequest.Get(BuildUri());
            unityRequest.disposeUploadHandlerOnDispose = true;
            return this;
        }

        public WebRequestBuilder Post()
        {
            // Invokes the delegate that Body created; if Body was never called, this throws
            // NullReferenceException.
            unityRequest = PostRequestType.Invoke();
            return this;
        }

        public WebRequestBuilder Put()
        {
            unityRequest = PutRequestType.Invoke();
            return this;
        }

        public WebRequestBuilder Body(string body)
        {
            // The delegates capture body but call BuildUri only when invoked, so Param calls made
            // between Body and Put or Post still reach the URI.
            PutRequestType = () =>
            {
                UnityWebRequest unityRequest = UnityWebRequest.Put(this.BuildUri(), body);
                unityRequest.SetRequestHeader("Content-Type", "application/json");
                unityRequest.method = "PUT";
                // The upload handler is replaced with the raw UTF-8 bytes of body, so the server
                // receives the JSON unchanged, sent with the Content-Type set above.
                unityRequest.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body));
                unityRequest.disposeUploadHandlerOnDispose = true;
                return unityRequest;
            };

            PostRequestType = () =>
            {
                // UnityWebRequest.Post with a string form-encodes it, so the method is reset and
                // the handler replaced below to send raw JSON instead.
                UnityWebRequest unityRequest = UnityWebRequest.Post(this.BuildUri(), body);
                unityRequest.SetRequestHeader("Content-Type", "application/json");
                unityRequest.method = "POST";
                unityRequest.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body));
                unityRequest.disposeUploadHandlerOnDispose = true;
                return unityRequest;
            };

            return this;
        }

        public WebRequestBuilder Param(string key, string value)
        {
            requestParams.Add(key, value);
            return this;
        }

        public UnityWebRequest Build()
        {
            // Headers are applied only here, to whichever request the last verb call created; if
            // no verb was called, unityRequest is null.
            unityRequest = PlaceHeaders(unityRequest, headers);
            return unityRequest;
        }
    }
}
