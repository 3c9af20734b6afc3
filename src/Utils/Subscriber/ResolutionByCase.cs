/*
 * Routes an HTTP client exception to a handler by status code. 400, 401 and 403 each get their own
 * abstract handler, and every other code goes to OnGenericException.
 */
using Assets.Scripts.Data.Exception;
using System;

namespace Utils.Subscriber
{
    public abstract class ResolutionByCase : IRxHttpResolution
    {
        private const long BadRequest = 400;
        private const long Unathorized = 401;
        private const long Forbidden = 403;

        public void OnHttpException(ClientApplicationException exception)
        {
            var statusCode = exception.StatusCode;
            if (statusCode >= BadRequest && statusCode <= Forbidden)
            {
                // The offset from 400 selects the case: 401 gives 1 and goes to OnUnauthorized,
                // while 402 gives 2, matches no case and falls through to the generic handler.
                switch (statusCode - BadRequest)
                {
                    case 0:
                        OnBadRequest(exception);
                        return;
                    case 1:
                        OnUnauthorized(exception);
                        return;
                    case 3:
                        OnForbidden(exception);
                        return;
                }
            }

            OnGenericException(exception);
        }

        protected abstract void OnForbidden(ClientApplicationException exception);
        protected abstract void OnUnauthorized(ClientApplicationException exception);
        protected abstract void OnBadRequest(ClientApplicationException exception);
        public abstract void OnGenericException(Exception exception);
    }
}
