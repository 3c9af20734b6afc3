/*
 * Base class for battle connectors, holding the connection state machine shared by concrete
 * transports. Connect validates the host:port string and moves from Disconnected to Connecting.
 * Disconnect moves to Disconnecting. Outgoing commands are forwarded only while Connected.
 * Subclasses implement the On* hooks and report back through SwitchToState,
 * DispatchCommandReceived and DispatchError, which call the single client listener passed in the
 * constructor.
 */
using System;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Utils.Log;
using Garvotor.Json;

namespace Assets.Scripts.Game.Battle.Connection.Connector
{
	public abstract class BattleConnector
	{
		protected const int DelayBetweenTimeDispatchInSteps = 4;
		/// <summary>
		/// Also used by the multiplayer connector as its network client's update time.
		/// </summary>
		protected const int StepsPerSecond = 20;
		protected const int BattleDurationInSeconds = 180;

		protected string server;
		protected BattleConnectionState state;
		protected IBattleConnectionClientListener clientListener;

		public BattleConnector(IBattleConnectionClientListener clientListener)
		{
			this.clientListener = clientListener;
		}

		public BattleConnectionState State {
			get { return state; }
		}

		public virtual float Latency {
			get { return 0f; }
		}

		public void Connect(string server)
		{
			// Requires exactly one colon: "localhost:8999" splits into 2 parts and passes, while
			// "host" or "a:b:c" are rejected with only a log.
			if (server.Length == 0 || server.Split(':').Length != 2) {
				Assets.Scripts.Utils.Log.DLog.Error("Invalid server URL: " + server);
				return;
			}

			DLog.Info("Estado de conexion " + state);
			// Connecting again while already connecting or connected does nothing.
			if (state == BattleConnectionState.Disconnected) {
				this.server = server;
				SwitchToState(BattleConnectionState.Connecting);
				OnConnect();
			}
		}

		public void Disconnect()
		{
			// Repeated Disconnect calls are ignored once disconnection has begun or finished.
			if (state != BattleConnectionState.Disconnected && state != BattleConnectionState.Disconnecting)
			{
				SwitchToState(BattleConnectionState.Disconnecting);
				OnDisconnect();
			}
		}

		public void Update(float unscaledDeltaTime)
		{
			OnUpdate(unscaledDeltaTime);
		}

		public void SendCommand(BattleCommand command)
		{
			// Commands sent in any other state, including ConnectedWaitingFirstCommand, are
			// dropped here.
			if (state == BattleConnectionState.Connected) {
				OnSendCommand(command);
			}
		}

		protected void SetError(string error)
		{
			// A failure while connecting goes straight to Disconnected; once connected it goes
			// through Disconnect, and it is ignored when already disconnecting or disconnected.
			switch (state)
			{
				case BattleConnectionState.Connecting:
					DispatchError(error);
					SwitchToState(BattleConnectionState.Disconnected);
					break;

				case BattleConnectionState.Connected:
				case BattleConnectionState.ConnectedWaitingFirstCommand:
					DispatchError(error);
					Disconnect();
					break;

				case BattleConnectionState.Disconnected:
				case BattleConnectionState.Disconnecting:
					break;
			}
		}

		protected abstract void OnConnect();
		protected abstract void OnDisconnect();
		protected abstract void OnUpdate(float unscaledDeltaTime);
		protected abstract void OnSendCommand(BattleCommand command);

		/// <summary>
		/// Every state change is reported to the listener, even when the new state equals the
		/// current one.
		/// </summary>
		protected void SwitchToState(BattleConnectionState state)
		{
			this.state = state;
			clientListener.OnBattleConnectionStateChanged(state);
		}

		protected void DispatchCommandReceived(BattleCommand command)
		{
			clientListener.OnBattleCommandReceived(command);
		}

		protected void DispatchError(string error)
		{
			clientListener.OnBattleConnectionError(error);
		}
	}
}
