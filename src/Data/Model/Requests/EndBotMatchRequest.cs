/*
 * Request body that reports a bot or tutorial match outcome as text.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class EndBotMatchRequest
    {
        public string matchResult;
    }
}
