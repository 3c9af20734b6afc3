/*
 * Copies a user response field by field into a User, throwing ArgumentNullException for a null
 * response and leaving every field unchanged.
 */
using System;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using Domain.Mapper;

namespace Assets.Scripts.Data.Mapper
{
    public class UserMapper : IMapper<UserResponse, User>
    {
        public User Map(UserResponse userResponse)
        {
            if (userResponse == null)
            {
                throw new ArgumentNullException("userResponse");
            }

            return new User(userResponse.userId, userResponse.username, userResponse.token, userResponse.sessionId);
        }
    }
}
