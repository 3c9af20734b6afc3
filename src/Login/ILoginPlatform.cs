/*
 * Logs in for an API configuration version and delivers results through a UniRx observable.
 */
using System;
using Assets.Scripts.Domain.Model;
using UniRx;

namespace Login
{
	public interface ILoginPlatform
	{
		IObservable<LoginSuccessResult> Login(ApiConfigurationVersion apiConfigurationVersion);
	}
}
