/*
 * Confirmation of a user's id, username and device id.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class UserConfirmationResponse
	{
        public string userId;
        public string username;
        public string deviceId;
	}
}
