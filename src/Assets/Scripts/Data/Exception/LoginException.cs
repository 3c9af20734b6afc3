/*
 * Wraps an inner exception with a message; the two public constants are ready-made messages for
 * REST-client and response-mapping failures.
 */
using System;

namespace Assets.Scripts.Data.Exception
{
    public class LoginException : System.Exception
    {
        public const string ErrorRestClient = "REST Client error";
        public const string ErrorResponseMapping = "Response mapping error";

        public LoginException(String message, System.Exception innerException): base(message, innerException)
        {
        }
    }
}
