/*
 * Holds the current user in memory and sends profile updates for that user through the REST
 * client, mapping the response back into a User. store must run before UpdateUserProfile, because
 * the request reads the user id and session id from the held user, and while _user is null that
 * read throws.
 */
using System;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Data.Mapper;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Data.Model.Requests;
using UniRx;

namespace Assets.Scripts.Data
{
    public class UserRepository : IUserRepository
    {
        private readonly ITurboRestClient _turboRestClient;
        private readonly UserMapper _userMapper;

        private User _user;

        public UserRepository(ITurboRestClient turboRestClient, UserMapper userMapper)
        {
            _turboRestClient = turboRestClient;
            _userMapper = userMapper;
        }

        public void store(User user)
        {
            _user = user;
        }

        public User Get()
        {
            return _user;
        }

        public IObservable<User> UpdateUserProfile(string username, int age, string gender)
        {
            var updateProfile = new UpdateUserProfileRequest()
            {
                username = username,
                age = age,
                gender = gender
            };
            // The mapped user from the response goes back to the caller only; nothing here writes
            // it into _user, so Get keeps returning the earlier user.
            return _turboRestClient.UpdateUserProfile(_user.UserId, _user.SessionId, updateProfile)
            .Select(OnReceiveSuccess);
        }

        
        private User OnReceiveSuccess(global::Data.Model.Responses.UserResponse userResponse)
        {
            return _userMapper.Map(userResponse);
        }
    }
}
