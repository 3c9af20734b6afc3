/*
 * Multiplayer battle connector over a LiteNetLib client, driven entirely from OnUpdate. Outgoing
 * commands are queued by OnSendCommand, and each update sends at most one of them as a 2-byte
 * length followed by ASCII JSON, reliably and in order. Incoming packets are appended by the
 * receive event to a fixed 32 KB buffer during PollEvents. ReceiveCommand then takes at most one
 * complete framed message per update and parses it through the command factory. State moves from
 * Connecting to ConnectedWaitingFirstCommand once the peer is connected, and then to Connected on
 * the first received command. Errors and disconnections dispatch an error and start Disconnect.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Utils.Log;

using Garvotor.Json;

using LiteNetLib;
using LiteNetLib.Utils;


namespace Assets.Scripts.Game.Battle.Connection.Connector
{
	public class BattleMultiplayerConnector : BattleConnector
	{
		/// <summary>
		/// Size of both the send and receive buffers; a message or pending input larger than this
		/// cannot be held.
		/// </summary>
		private const int BufferAllocation = 32 * 1024; // 32 k

		private NetClient _netClient;

		/// <summary>
		/// Filled by SendCommand only while Connected, and emptied one command per update.
		/// </summary>
		private readonly Queue<BattleCommand> _pendingCommands = new Queue<BattleCommand>();

		// UDP:
		private readonly byte[] _sendMemoryStreamBuffer;
		private readonly MemoryStream _sendMemoryStream;
		private readonly BinaryWriter _sendBinaryWriter;

		private readonly byte[] _receiveMemoryStreamBuffer;
		/// <summary>
		/// Number of received bytes not yet consumed; they always start at index 0 of the receive
		/// buffer.
		/// </summary>
		private int _receiveMemoryStreamBufferOffset;
		private readonly MemoryStream _receiveMemoryStream;
		private readonly BinaryReader _receiveMemoryReader;
		/// <summary>
		/// False means the connect call has not been made yet; the first Connecting update makes it
		/// and sets this flag.
		/// </summary>
		private bool _waitingUdpConnection = false;

		private readonly IBattleCommandFactory _battleCommandFactory;

		public BattleMultiplayerConnector(IBattleConnectionClientListener clientListener, IBattleCommandFactory battleCommandFactory) : base(clientListener)
		{
			_sendMemoryStreamBuffer = new byte[BufferAllocation];
			_sendMemoryStream = new MemoryStream(_sendMemoryStreamBuffer);
			_sendBinaryWriter = new BinaryWriter(_sendMemoryStream);

			_receiveMemoryStreamBuffer = new byte[BufferAllocation];
			_receiveMemoryStream = new MemoryStream(_receiveMemoryStreamBuffer);
			_receiveMemoryReader = new BinaryReader(_receiveMemoryStream);

			_battleCommandFactory = battleCommandFactory;
		}

		public override float Latency {
			get {
				return _netClient.Ping / 1000.0f;
			}
		}

		protected override void OnConnect()
		{
			var listener = new EventBasedNetListener();
			listener.NetworkReceiveEvent += NetListener_NetworkReceiveEvent;
			listener.NetworkErrorEvent += NetListener_NetworkErrorEvent;
			listener.PeerDisconnectedEvent += NetListener_PeerDisconnectedEvent;

			// Created afresh on each Connect and set to null after Disconnecting, so it only
			// exists between those points.
			_netClient = new NetClient(listener, "ProtoRTS") {
				UpdateTime = StepsPerSecond,
				ReliableResendTime = 50,
				MaxConnectAttempts = 10,
				ReconnectDelay = 500,
				PingInterval = 2500
			};

			_netClient.Start();
			_waitingUdpConnection = false;
		}

		private void NetListener_NetworkReceiveEvent(NetPeer peer, NetDataReader reader)
		{
			var data = reader.GetBytes();
			// Data that would overflow the buffer drops everything held, reports an error and
			// disconnects instead of being partly stored.
			if (data.Length > _receiveMemoryStreamBuffer.Length - _receiveMemoryStreamBufferOffset) {
				var error = "BattleConnectionClientConnectorSocketUdp: Receive buffer overflow";
				DLog.Warning(error);

				_receiveMemoryStreamBufferOffset = 0;
				DispatchError(error);
				Disconnect();
				return;
			}
			// Packets are appended without regard to message boundaries; framing is recovered in
			// ReceiveCommand.
			Array.Copy(data, 0, _receiveMemoryStreamBuffer, _receiveMemoryStreamBufferOffset, data.Length);
			_receiveMemoryStreamBufferOffset += data.Length;
		}

		private void NetListener_NetworkErrorEvent(NetEndPoint endPoint, int socketErrorCode)
		{
			var error = "BattleConnectionClientConnectorSocketUdp Network Error";
			DLog.Warning(error);

			DispatchError(error);
			Disconnect();
		}

		private void NetListener_PeerDisconnectedEvent(NetPeer peer, DisconnectReason disconnectReason, int socketErrorCode)
		{
			DLog.Warning("BattleConnectionClientConnectorSocketUdp: Disconnected (" + disconnectReason + ")");

			DispatchError(disconnectReason.ToString());
			Disconnect();
		}

		protected override void OnDisconnect()
		{
		}

		protected override void OnUpdate(float unscaledDeltaTime)
		{
			switch (state) {
				case BattleConnectionState.Connecting:
					// The host:port string was already validated by Connect, so it splits into an
					// address and a port here.
					if (!_waitingUdpConnection) {
						var serverParts = server.Split(':');
						var serverIp = serverParts[0];
						var serverPort = int.Parse(serverParts[1]);
						try {
							_netClient.Connect(serverIp, serverPort);
							// Leftover bytes from an earlier session are discarded before the new
							// connection.
							_receiveMemoryStreamBufferOffset = 0;
							_waitingUdpConnection = true;
						}
						catch (Exception e) {
							DLog.Exception(e);
							DispatchError(e.ToString());
							SwitchToState(BattleConnectionState.Disconnected);
						}
					} else {
						// Polling runs the receive and error events, which can themselves start
						// Disconnect.
						_netClient.PollEvents();
						if (_netClient.IsConnected) {
							SwitchToState(BattleConnectionState.ConnectedWaitingFirstCommand);
						}
					}
					break;

				case BattleConnectionState.Disconnecting:
					// Stopping the client here, rather than in OnDisconnect, keeps shutdown inside
					// the update loop.
					_netClient.Stop();
					_netClient = null;
					_pendingCommands.Clear();
					SwitchToState(BattleConnectionState.Disconnected);
					break;

				case BattleConnectionState.ConnectedWaitingFirstCommand:
					_netClient.PollEvents();
					if (_netClient.IsConnected) {
						// The state is still ConnectedWaitingFirstCommand, so base SendCommand has
						// queued nothing new; this only drains what was queued earlier.
						SendPendingCommands();

						var newCommand = ReceiveCommand();
						if (newCommand != null) {
							// The state switches before dispatch, so listeners handling the first
							// command already see Connected and can send replies.
							SwitchToState(BattleConnectionState.Connected);
							DispatchCommandReceived(newCommand);
						}
					} else {
						DLog.Warning("Server connection lost");
						Disconnect();
					}
					break;

				case BattleConnectionState.Connected:
					_netClient.PollEvents();

					if (_netClient.IsConnected) {
						// Send
						SendPendingCommands();

						// Receive
						var command = ReceiveCommand();
						if (command != null) {
							DispatchCommandReceived(command);
						}
					} else {
						DLog.Warning("Server connection lost");
						Disconnect();
					}
					break;
			}
		}

		private void SendPendingCommands()
		{
			// Sends one command per update, so a burst of N commands takes N updates to go out.
			if (_pendingCommands.Count > 0) {
				var command = _pendingCommands.Dequeue();
				var jsonCommand = JsonUtils.ToJson(command);
				var jsonCommandAsBytes = Encoding.ASCII.GetBytes(jsonCommand);
				// Message structure = | 2 bytes for size | N bytes json |
				var size = (short) jsonCommandAsBytes.Length;
				// The same buffer is rewritten from the start for every message.
				_sendMemoryStream.Position = 0;
				_sendBinaryWriter.Write(size);
				_sendBinaryWriter.Write(jsonCommandAsBytes);
				_sendBinaryWriter.Flush();
				// Total bytes written, i.e. the 2-byte header plus the JSON length.
				var messageSize = (int) _sendMemoryStream.Position;
				try {
					_netClient.Peer.Send(_sendMemoryStreamBuffer, 0, messageSize, SendOptions.ReliableOrdered);
				} catch (Exception e) {
					DLog.Exception(e);
					DispatchError(e.ToString());
					Disconnect();
				}
			}
		}

		private BattleCommand ReceiveCommand()
		{
			// Needs more than the 2 header bytes before anything is read; the header is always
			// read from the start of the buffer.
			if (_receiveMemoryStreamBufferOffset > 2) {
				_receiveMemoryStream.Position = 0;
				var jsonSize = _receiveMemoryReader.ReadInt16();
				if (jsonSize < 0) {
					var error = "BattleConnectionClientConnectorSocketUdp: Invalid message size";
					DLog.Warning(error);

					_receiveMemoryStreamBufferOffset = 0;
					DispatchError(error);
					Disconnect();
					return null;
				}
				// A partly received message is left in the buffer until more bytes arrive.
				if (_receiveMemoryStreamBufferOffset >= 2 + jsonSize) {
					// There is a message to read
					var jsonBytes = _receiveMemoryReader.ReadBytes(jsonSize);
					var json = Encoding.ASCII.GetString(jsonBytes);

					// Remove first message from queue
					Array.Copy(_receiveMemoryStreamBuffer, 2 + jsonSize, _receiveMemoryStreamBuffer, 0, _receiveMemoryStreamBufferOffset - (2 + jsonSize));
					// Example: with 10 bytes held and a 5-byte JSON, the 7-byte message is
					// removed, the remaining 3 bytes move to the front, and the offset becomes 3.
					_receiveMemoryStreamBufferOffset -= 2 + jsonSize;

					var command = _battleCommandFactory.FromJson(json);

					return command;
				}
			}
			return null;
		}

		/// <summary>
		/// Sending is deferred to the update loop, which writes to the network.
		/// </summary>
		protected override void OnSendCommand(BattleCommand command)
		{
			_pendingCommands.Enqueue(command);
		}
	}
}
