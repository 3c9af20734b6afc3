/*
 * Carries the HTTP status code of a 400–499 response, which TurboRestClient raises; no message is
 * set.
 */
using System;

namespace Assets.Scripts.Data.Exception
{
    public class ClientApplicationException : System.Exception
    {
        public long StatusCode { get; private set; }

        public ClientApplicationException(long statusCode)
        {
            StatusCode = statusCode;
        }
    }
}
