/*
 * Unity component that fetches the shared battle client from the application context at Start. It
 * then ticks the client every frame with unscaled delta time, so time scale does not slow
 * networking, and it skips the tick while stopped.
 */
using Game.Battle.Connection;

using UnityEngine;
using Entitas;

using Assets.Scripts.Game.Battle.Connection;
using Injection.Components;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Utils.Log;

namespace Assets.Scripts.Game.Battle.Connection
{
	public class BattleClientBehavior : MonoBehaviour, IBattleClientBehavior
	{
		private BattleConnectionClient _battleClient;
		private bool _isRunning = true;

		public void Start()
		{
			ApplicationContext context = ApplicationContext.Get();
			IApplicationComponent appComponent = context.GetApplicationComponent();

			_battleClient = appComponent.GetBattleClient();

		}

		public void Update()
		{
			// Between Stop and Resume no connector update runs, so no polling, sending or
			// receiving happens.
			if(_isRunning)
				_battleClient.Update(UnityEngine.Time.unscaledDeltaTime);
		}

		public void Resume () {
			_isRunning = true;
		}

		public void Stop () {
			_isRunning = false;
		}
	}
}
