// Stand-in for UnityEngine.Networking's upload and download handlers: the request body and the response text.

namespace UnityEngine.Networking
{
    /// <summary>
    /// The body a web request sends.
    /// </summary>
    public class UploadHandler
    {
        /// <summary>The bytes to send.</summary>
        internal byte[] Data;

        /// <summary>The Content-Type sent when the request sets none itself.</summary>
        internal string ContentType;
    }

    /// <summary>
    /// An upload handler that sends the given bytes as they are.
    /// </summary>
    public class UploadHandlerRaw : UploadHandler
    {
        /// <summary>
        /// Makes a handler that sends the bytes.
        /// </summary>
        public UploadHandlerRaw(byte[] data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// Receives the body of a web request's answer.
    /// </summary>
    public class DownloadHandler
    {
        /// <summary>
        /// The answer's body as text, or null before the answer came.
        /// </summary>
        public string text { get; internal set; }
    }
}
