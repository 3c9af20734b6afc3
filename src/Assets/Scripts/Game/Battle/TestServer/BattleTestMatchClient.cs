/*
 * Wraps one connected peer for the test server. It frames outgoing commands as JSON text behind a
 * two-byte length and buffers incoming bytes, and in Update it decodes at most one command and
 * acts on it. Login and find-battle commands move the client through its own state, which the
 * server and match read to decide when it joins or leaves a match. Player events and
 * battle-finished reports go to the match given through SetMatch, and a welcome command is sent as
 * soon as the object is built.
 */
using System;
using System.IO;
using System.Text;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Utils.Log;
using Garvotor.Json;
using LiteNetLib;

namespace Assets.Scripts.Game.Battle.TestServer
{
    public class BattleTestMatchClient
    {
        /// <summary>
        /// Login is accepted only when the client reports exactly this version.
        /// </summary>
        public const int CLIENT_VERSION = 1;

        private BattleTestMatchClientState state;
        private BattlePlayerData player;
        private int clientVersion;

        private NetPeer peer;
        private bool peerConnected;

        /// <summary>
        /// Fixed 32 KiB buffers whose streams cannot grow. Each send reuses the same memory, and
        /// each received chunk must fit alongside whatever is already queued.
        /// </summary>
        private byte[] sendMemoryStreamBuffer;
        private MemoryStream sendMemoryStream;
        private BinaryWriter sendBinaryWriter;

        private byte[] receiveMemoryStreamBuffer;
        /// <summary>
        /// Count of valid bytes at the start of receiveMemoryStreamBuffer; bytes past it are stale.
        /// </summary>
        private int receiveMemoryStreamBufferOffset;
        private MemoryStream receiveMemoryStream;
        private BinaryReader receiveMemoryReader;

        private BattleTestServer testServer;
        private BattleTestMatch match;

        private FindBattleOptions findOptions;
        private BattleCommandFactory _battleCommandFactory;

        public BattleTestMatchClient(NetPeer peer, BattleTestServer testServer)
        {
            this.peer = peer;
            this.peerConnected = true;
            this.testServer = testServer;

            sendMemoryStreamBuffer = new byte[32 * 1024];
            sendMemoryStream = new MemoryStream(sendMemoryStreamBuffer);
            sendBinaryWriter = new BinaryWriter(sendMemoryStream);

            receiveMemoryStreamBuffer = new byte[32 * 1024];
            receiveMemoryStream = new MemoryStream(receiveMemoryStreamBuffer);
            receiveMemoryReader = new BinaryReader(receiveMemoryStream);

            _battleCommandFactory = new BattleCommandFactory();

            // We send the welcome message as we store the peer for future messages
            SendWelcome();
        }

        public BattleTestMatchClientState State
        {
            get { return state; }
        }

        public BattlePlayerData Player
        {
            get { return player; }
        }

        public int ClientVersion
        {
            get { return clientVersion; }
        }

        /// <summary>
        /// True only while a peer is held and no disconnect event has been seen; Clear and
        /// OnPeerDisconnected each make it false.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (peer != null)
                {
                    return peerConnected;
                }
                return false;
            }
        }

        public NetPeer Peer
        {
            get { return peer; }
        }

        public void SetMatch(BattleTestMatch match)
        {
            this.match = match;
        }

        public FindBattleOptions FindOptions
        {
            get { return findOptions; }
        }

        private void SendWelcome()
        {
            var cmd = new BattleCommandServerInfo();
            SendCommand(cmd);
        }

        /// <summary>
        /// After this, Connected is false and SendCommand sends nothing.
        /// </summary>
        public void Clear()
        {
            if (peer != null)
            {
                peer = null;
            }
        }

        public void OnPeerDisconnected()
        {
            peerConnected = false;
        }

        /// <summary>
        /// Appends raw bytes only and leaves framing to ReceiveCommand, so one command may arrive
        /// split over several calls, or several commands in one call.
        /// </summary>
        public void OnPeerDataReceived(byte[] data)
        {
            if (data == null)
            {
                return;
            }

            // With no room left, the client is disconnected and the data dropped. For example, 30
            // KiB queued plus a 3 KiB packet exceeds the 32 KiB buffer.
            if (data.Length > receiveMemoryStreamBuffer.Length - receiveMemoryStreamBufferOffset)
            {
                Disconnect();
                return;
            }

            Array.Copy(data, 0, receiveMemoryStreamBuffer, receiveMemoryStreamBufferOffset, data.Length);
            receiveMemoryStreamBufferOffset += data.Length;
        }

        /// <summary>
        /// Each frame is a 16-bit length written by BinaryWriter followed by the ASCII bytes of the
        /// JSON, so a 100-character JSON string becomes 102 bytes. The stream is rewound first so
        /// every frame starts at offset 0 of the shared buffer. Only the bytes written are sent,
        /// reliably and in order.
        /// </summary>
        public void SendCommand(BattleCommand command)
        {
            var cmdJson = JsonUtils.ToJson(command);
            var bytes = Encoding.ASCII.GetBytes(cmdJson);

            Int16 len = (Int16)bytes.Length;
            sendMemoryStream.Position = 0;
            sendBinaryWriter.Write(len);
            sendBinaryWriter.Write(bytes);
            sendBinaryWriter.Flush();
            var sendBytes = (int)sendMemoryStream.Position;

            if (peer != null)
            {
                peer.Send(sendMemoryStreamBuffer, 0, sendBytes, SendOptions.ReliableOrdered);
            }
        }

        /// <summary>
        /// Returns false when the client should be dropped. That happens when it is not connected,
        /// when a login or find-battle command arrives in the wrong state, or on any exception
        /// while reading or handling; an exception also disconnects the peer. Only one command is
        /// consumed per call, so a login followed by a find-battle takes two calls.
        /// </summary>
        public bool Update()
        {
            if (Connected == false)
            {
                return false;
            }

            bool connectionDown = false;
            try
            {
                var cmd = ReceiveCommand();

                if (cmd != null)
                {
                    switch (cmd.Type)
                    {
                        case BattleCommandType.Login:
                        {
                            if (state != BattleTestMatchClientState.WaitingLogin) return false;
                            var cmdLogin = (BattleCommandLogin)cmd;
                            clientVersion = cmdLogin.ClientVersion;

                            // A version mismatch is still answered, with an error, and leaves the
                            // client in InvalidLogin for the server or match to remove.
                            if (clientVersion == CLIENT_VERSION)
                            {
                                player = new BattlePlayerData();
                                player.Id = cmdLogin.PlayerId;
                                // The player id doubles as display name when no name is given.
                                player.Name = string.IsNullOrEmpty(cmdLogin.PlayerName) ? cmdLogin.PlayerId : cmdLogin.PlayerName;

                                SwitchToState(BattleTestMatchClientState.WaitingFindBattle);

                                // Respond to login
                                var cmdLoginResponse = new BattleCommandLoginResponse();
                                cmdLoginResponse.State = BattleCommandLoginState.Ok;
                                SendCommand(cmdLoginResponse);
                            }
                            else
                            {
                                SwitchToState(BattleTestMatchClientState.InvalidLogin);

                                var cmdLoginResponse = new BattleCommandLoginResponse();
                                cmdLoginResponse.State = BattleCommandLoginState.Error;
                                cmdLoginResponse.ErrorMessage = "Invalid game version";

                                SendCommand(cmdLoginResponse);
                            }
                        }
                            break;
                        case BattleCommandType.FindBattle:
                        {
                            if (state != BattleTestMatchClientState.WaitingFindBattle) return false;
                            var cmdFindBattle = (BattleCommandFindBattle)cmd;
                            // The battle id in these options decides which match the server puts
                            // the client in once its state shows it is waiting to start.
                            findOptions = cmdFindBattle.options;

                            SwitchToState(BattleTestMatchClientState.WaitingStartBattle);
                        }
                            break;
                        case BattleCommandType.PlayerEvent:
                        {
                            var cmdPlayerEvent = (BattleCommandPlayerEvent)cmd;

                            // Relayed to every client in the match, the sender included, with its
                            // lock-step id overwritten by the match.
                            match.SendCommandToAllClients(cmdPlayerEvent);
                        }
                            break;
                        case BattleCommandType.SimulationHash:
                            // Hashes are read and discarded.
                            break;
                        case BattleCommandType.BattleFinished:
                        {
                            var cmdBattleFinished = (BattleCommandBattleFinished)cmd;

                            DLog.Info("Finished command received");
                            match.FinishBattle(cmdBattleFinished);
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            {
                connectionDown = true;
            }

            if (connectionDown)
            {
                Disconnect();
            }

            return !connectionDown;
        }

        public void SwitchToState(BattleTestMatchClientState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Returns null until a whole frame is buffered, or when the factory gives no command. It
        /// needs more than the 2 length bytes and then the stated size. A negative size throws,
        /// which Update turns into a disconnect.
        /// </summary>
        private BattleCommand ReceiveCommand()
        {
            // Check if we have the command size (2 bytes) and command bytes.
            if (receiveMemoryStreamBufferOffset > 2)
            {
                receiveMemoryStream.Position = 0;
                var size = receiveMemoryReader.ReadInt16();

                if (size < 0)
                {
                    throw new InvalidDataException("Invalid command size: " + size);
                }

                if (receiveMemoryStreamBufferOffset >= 2 + size)
                {
                    var cmdBytes = receiveMemoryReader.ReadBytes(size);
                    var cmdJson = Encoding.ASCII.GetString(cmdBytes);

                    // Remove the command from the buffer
                    Array.Copy(receiveMemoryStreamBuffer, 2 + size, receiveMemoryStreamBuffer, 0, receiveMemoryStreamBufferOffset - (2 + size));
                    // For example, with 10 bytes buffered and size 5, the 7-byte frame is
                    // consumed, the 3 bytes after it move to the front, and the offset becomes 3.
                    receiveMemoryStreamBufferOffset -= 2 + size;

                    var cmd = _battleCommandFactory.FromJson(cmdJson);
                    if (testServer.logCommands && cmd != null)
                    {
                        testServer.Logger.Log("TestServer: Received command " + cmd.Type + " from " + peer.EndPoint);
                    }
                    return cmd;
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing once the peer reference is gone or the peer is flagged disconnected.
        /// </summary>
        public void Disconnect()
        {
            if (Connected)
            {
                testServer.NetServer.DisconnectPeer(peer);
            }
        }
    }
}
