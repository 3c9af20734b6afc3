/*
 * Logs in with user credentials against an API configuration version, emitting a
 * LoginSuccessResult through a UniRx observable.
 */
using System;
using Assets.Scripts.Domain.Model;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
    public interface ILoginRepository
    {
        IObservable<LoginSuccessResult> Login(ApiConfigurationVersion apiConfigurationVersion, IUserCredentials userCredentials);
    }
}
