/*
 * Holds the current User and updates the profile's name, age and gender, emitting the resulting
 * User.
 */
using System;
using Assets.Scripts.Domain.Model;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
    public interface IUserRepository
    {
        void store(User user);

        User Get();

        IObservable<User> UpdateUserProfile(string username, int age, string gender);
    }
}
