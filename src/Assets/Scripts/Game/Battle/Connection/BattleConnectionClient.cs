/*
 * Front end for the battle connection that hides which connector is in use. It holds a
 * single-player or multiplayer connector, selected by ConnectorType, and delegates connect,
 * disconnect, per-frame update, state and latency to it. The Send methods build typed commands and
 * pass them to the connector. The connector reports state changes, received commands and errors
 * back through this class's explicit listener implementation, which fans them out to every
 * registered listener in order.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

using Entitas;

using Assets.Scripts.Utils.Log;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Injection.Components;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.Battle.Data;
using Garvotor.Json;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Game.Battle.Connection
{
	public class BattleConnectionClient : IBattleConnectionClient, IConnectionClient, IBattleConnectionClientListener
	{
		/// <summary>
		/// Used by the parameterless Connect; the connector requires the host:port form.
		/// </summary>
		private const string DefaultServerUrl = "localhost:8999";

		private ConnectorType _connectorType;
		private Connector.BattleConnector _connector;

		private readonly IBattleCommandFactory _battleCommandFactory;
		private readonly List<IBattleConnectionClientListener> _listeners = new List<IBattleConnectionClientListener>();

		/// <summary>
		/// Empty until a login command is sent; set from that command's PlayerId.
		/// </summary>
		private string _currentPlayerId = string.Empty;
		public string CurrentPlayerId {
			get { return _currentPlayerId; }
		}

		public bool Connected {
			get { return _connector.State == BattleConnectionState.Connected; }
		}

		public BattleConnectionState State {
			get { return _connector.State; }
		}

		public float Latency {
			get { return _connector.Latency; }
		}

		public ConnectorType ConnectorType {
			get{ return _connectorType; }
			set {
				// Switching is refused while any connection state other than Disconnected is
				// active, so a live connector is never replaced.
				if (_connector.State != BattleConnectionState.Disconnected) {
					Assets.Scripts.Utils.Log.DLog.Error("Can't switch communication connector type while the current connector is connected");
				}
				else if (_connectorType != value) {
					// Setting the same value keeps the existing connector instance.
					_connectorType = value;
					UpdateConnector();
				}
			}
		}

		public BattleConnectionClient(IBattleCommandFactory battleCommandFactory)
		{
			_battleCommandFactory = battleCommandFactory;
			// A connector exists from construction, using the initial _connectorType, so the state
			// and latency properties have something to read.
			UpdateConnector();
		}

		private void UpdateConnector()
		{
			// Both connectors get this object as their listener, so their callbacks arrive at the
			// explicit interface methods below.
			switch (_connectorType) {
				case ConnectorType.Singleplayer:
					_connector = new BattleSinglePlayerConnector(this);
					break;

				case ConnectorType.Multiplayer:
					_connector = new BattleMultiplayerConnector(this, _battleCommandFactory);
					break;
			}
		}

		public void AddListener(IBattleConnectionClientListener listener)
		{
			_listeners.Add(listener);
		}

		public void RemoveListener(IBattleConnectionClientListener listener)
		{
			_listeners.Remove(listener);
		}

		public void Connect()
		{
			Connect(DefaultServerUrl);
		}

		public void Connect(string serverUrl)
		{
			DLog.InfoFormat("Connector connect {0}", serverUrl);
			_connector.Connect(serverUrl);
		}

		public void Disconnect()
		{
			DLog.Info("Disconnecting");
			_connector.Disconnect();
		}

		private void SendCommand(BattleCommand cmd)
		{
			// The player id is recorded even if the connector later drops the command for not
			// being connected.
			if (cmd is BattleCommandLogin) {
				_currentPlayerId = ((BattleCommandLogin)cmd).PlayerId;
			}
			_connector.SendCommand(cmd);
		}

		public void Update(float unscaledDeltaTime)
		{
			_connector.Update(unscaledDeltaTime);
		}

        public void SendLogin(string playerId, string token, string playerName)
        {
			var commandLogin = new BattleCommandLogin();
			// Fixed client version reported to the server.
			commandLogin.ClientVersion = 1;
			commandLogin.PlayerId = playerId;
			commandLogin.Token = token;
			commandLogin.PlayerName = playerName;
			SendCommand(commandLogin);
		}

		public void SendFindBattle(FindBattleOptions battleOptions)
		{
			var commandFindBattle = new BattleCommandFindBattle()
			{ 
				options = battleOptions 
			};

			SendCommand(commandFindBattle);
		}

		public void SendFinishBattle(int finishedOnStep, string winningPlayerId)
		{
			var commandFinishBattle = new BattleCommandBattleFinished
			{
				step = finishedOnStep,
				winningPlayerId = winningPlayerId
			};

			SendCommand(commandFinishBattle);
		}

		public void SendUseCard(int lane, string cardName, string position, string userId)
		{
			var commandPlayerEvent = new BattleCommandPlayerEvent();
			var eventData = new BattlePlayerEventData();
			eventData.Type = BattlePlayerEventDataType.UseCard;
			eventData.CardName = cardName;
            eventData.UserId = userId;
			eventData.Lane = lane;
			eventData.Position = position;
			// The event is serialized on its own and embedded as a string, matching how
			// SimulationActionFactory parses it back.
			commandPlayerEvent.EventDataJson = JsonUtils.ToJson(eventData);
			SendCommand(commandPlayerEvent);
		}

		#region IBattleConnectionClientListener

		/// <summary>
		/// Forwards to listeners in registration order; the same pattern is used for received
		/// commands and errors.
		/// </summary>
		void IBattleConnectionClientListener.OnBattleConnectionStateChanged(BattleConnectionState state) {
			for (int i=0; i<_listeners.Count; i++) {
				_listeners[i].OnBattleConnectionStateChanged(state);
			}
		}

		void IBattleConnectionClientListener.OnBattleCommandReceived(BattleCommand command) {
			for (int i=0; i<_listeners.Count; i++) {
				_listeners[i].OnBattleCommandReceived(command);
			}
		}

		void IBattleConnectionClientListener.OnBattleConnectionError(string error) {
			for (int i=0; i<_listeners.Count; i++) {
				_listeners[i].OnBattleConnectionError(error);
			}
		}

		#endregion
	}
}
