/*
 * Logs the user in through a login repository, trying the device's social platform first. If the
 * platform already reports an authenticated user, stored credentials go straight to the login
 * call. Otherwise authentication is requested: success leads to a social login that links the
 * account when no credentials are stored, and failure falls back to stored credentials. Subclasses
 * supply the platform name, the token and the authentication check.
 */
using System;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using UniRx;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Login
{
    public abstract class AbstractBaseLogin : ILoginPlatform
    {
        private readonly Domain.Repository.IUserCredentialsRepository _userCredentialsRepository;
        private readonly ILoginRepository _loginRepository;

        protected AbstractBaseLogin(Domain.Repository.IUserCredentialsRepository userCredentialsRepository, ILoginRepository loginRepository)
        {
            _userCredentialsRepository = userCredentialsRepository;
            _loginRepository = loginRepository;
        }

        public IObservable<LoginSuccessResult> Login(ApiConfigurationVersion apiConfigurationVersion)
        {
            return DoLogin(apiConfigurationVersion);
        }

        private IObservable<LoginSuccessResult> DoLogin(ApiConfigurationVersion apiConfigurationVersion)
        {
            if (IsAuthenticated())
            {
                return LoginWithCredentials(apiConfigurationVersion);
            }

            // Authentication starts only when the result is subscribed, and each subscription asks
            // again; disposing does not cancel a pending request.
            IObservable<bool> authenticationObservable = Observable.Create<bool>(observer =>
            {
                Social.localUser.Authenticate(success =>
                {
                    observer.OnNext(success);
                    observer.OnCompleted();
                });

                return Disposable.Empty;
            });

            return authenticationObservable.SelectMany(success =>
            {
                if (success)
                    return SocialLogin(apiConfigurationVersion);

                // A failed authentication is logged but does not surface as an error to the
                // caller.
                DLog.Error("Unable to authenticate with social platform.");
                return LoginWithCredentials(apiConfigurationVersion);
            });
        }

        /// <summary>
        /// Deferred so credentials are read at subscription time. Empty stored credentials are
        /// replaced by the result of linking the social user id, platform and token, and those
        /// credentials are then used to log in.
        /// </summary>
        private IObservable<LoginSuccessResult> SocialLogin(ApiConfigurationVersion apiConfigurationVersion)
        {
            return Observable.Defer(() =>
                _userCredentialsRepository.Get()
                    .SelectMany(credentials =>
                        credentials.IsEmpty() ? _userCredentialsRepository.SocialLink(Social.localUser.id, GetPlatform(), GetToken()) :
                            Observable.Return(credentials)
                    )
                    .SelectMany(credentials => _loginRepository.Login(apiConfigurationVersion, credentials))
            );
        }

        private IObservable<LoginSuccessResult> LoginWithCredentials(ApiConfigurationVersion apiConfigurationVersion)
        {
            return _userCredentialsRepository.Get()
                .SelectMany(credentials => GetLoginObservable(apiConfigurationVersion, credentials));
        }

        private IObservable<LoginSuccessResult> GetLoginObservable(ApiConfigurationVersion apiConfigurationVersion, IUserCredentials credentials)
        {
            return _loginRepository.Login(apiConfigurationVersion, credentials);
        }

        protected abstract string GetPlatform();

        protected abstract string GetToken();

        protected abstract bool IsAuthenticated();
    }
}
