using System;
using Assets.Scripts.Data.Exception;

namespace Utils.Subscriber
{
    /// <summary>
    /// Resolutions that will be applied after an http request
    /// </summary>
    public interface IRxHttpResolution
    {
        /// <summary>
        /// Client API errors and all other exceptions are handled on separate paths.
        /// </summary>
        void OnHttpException(ClientApplicationException exception);
        void OnGenericException(Exception exception);
    }
}
