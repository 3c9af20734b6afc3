/*
 * Verifies the API configuration version through an observable and offers a getter for that
 * version.
 */
using System;
using Assets.Scripts.Domain.Model;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
	public interface IVersionRepository
	{
		IObservable<ApiConfigurationVersion> VerifyVersion();

		ApiConfigurationVersion GetApiConfigurationVersion();
	}
}
