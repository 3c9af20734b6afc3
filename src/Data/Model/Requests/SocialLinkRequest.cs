/*
 * Request body linking a social provider account by id and payload.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class SocialLinkRequest
    {
        public string payload;
        public string socialId;
        public string socialProvider;
    }
}
