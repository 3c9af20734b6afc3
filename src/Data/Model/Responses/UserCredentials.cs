/*
 * Credentials pair of a user id and a token, with capitalized field names.
 */
using System;

namespace Data.Model.Responses
{
	[Serializable]
	public class UserCredentials
	{
		public string UserId;
		public string Token;
	}
}
