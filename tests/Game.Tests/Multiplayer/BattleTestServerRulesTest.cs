/*
 * Checks the test battle server's rules with real connectors over UDP on loopback: a login with
 * another client version is refused, two players share a battle id while a third is dropped, an
 * unfilled match is dropped, and a connector reports an error when the server stops. Run steps the
 * server and every connector together in simulated frames, so replies are handled only while Run
 * executes. The class also acts as the server's logger, with both log methods empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Game.Battle.TestServer;
using Xunit;

namespace Tests.Multiplayer
{
    /// <summary>
    /// The test battle server's and the multiplayer connector's rules, over UDP on a free port.
    /// </summary>
    public class BattleTestServerRulesTest : BattleTestServerLogger, IDisposable
    {
        private readonly BattleTestServer _server;
        /// <summary>
        /// Every connector Connect made, so that Run updates them and Dispose disconnects them.
        /// </summary>
        private readonly List<BattleMultiplayerConnector> _connectors = new List<BattleMultiplayerConnector>();

        public BattleTestServerRulesTest()
        {
            // xUnit builds a new instance for each test, so each test gets its own server on a
            // free port, stopped again in Dispose.
            _server = new BattleTestServer(this) { udpPort = RankedMatchTest.FreeUdpPort() };
            _server.StartListening();
        }

        [Fact]
        public void ALoginWithAnotherClientVersionIsRefusedAndItsFindBattleIgnored()
        {
            var refused = Connect();
            var player = Connect();
            Run(0.5f);
            // Version 2 is refused and version 1 accepted. Both then ask for battle 1, but only
            // the accepted client's request makes a match, which stays waiting for players.
            refused.Item1.SendCommand(new BattleCommandLogin { PlayerId = "1", ClientVersion = 2 });
            player.Item1.SendCommand(new BattleCommandLogin { PlayerId = "2", ClientVersion = 1 });
            Run(0.5f);
            FindBattle(refused.Item1, "1");
            FindBattle(player.Item1, "1");
            Run(1);

            // Commands are recorded as type, lockstep and login state. ServerInfo has no state, so
            // its text ends in a space.
            Assert.Equal(new[] { "ServerInfo 0 ", "LoginResponse 0 Error" }, refused.Item2.Commands);
            Assert.Equal(new[] { "ServerInfo 0 ", "LoginResponse 0 Ok" }, player.Item2.Commands);
            Assert.Equal(BattleTestMatchState.WaitingPlayers, _server.Matches.Single().State);
        }

        [Fact]
        public void TwoClientsOfABattleIdPlayAThirdIsDroppedAndAMatchThatNeverFillsIsDropped()
        {
            // Three clients ask for battle 7 and one for battle 8. Connect adds to the list before
            // the login, so the player ids run p1 to p4.
            var clients = new[] { "7", "7", "7", "8" }.Select(battleId =>
            {
                var client = Connect();
                Run(0.2f);
                client.Item1.SendCommand(new BattleCommandLogin { PlayerId = "p" + _connectors.Count, ClientVersion = 1 });
                Run(0.2f);
                FindBattle(client.Item1, battleId);
                Run(0.2f);
                return client;
            }).ToList();
            // After 4 s the first two clients have started and the third is dropped, while the
            // lone battle-8 client is still connected. 2 s later it is dropped too, and only
            // battle 7's match remains.
            Run(4);

            Assert.Contains("StartBattle 1 ", clients[0].Item2.Commands);
            Assert.Contains("StartBattle 1 ", clients[1].Item2.Commands);
            Assert.Equal(BattleConnectionState.Disconnected, clients[2].Item1.State);
            Assert.Equal(BattleConnectionState.Connected, clients[3].Item1.State);
            Run(2);
            Assert.Equal(BattleConnectionState.Disconnected, clients[3].Item1.State);
            Assert.Equal("7", _server.Matches.Single().FindOptions.battleId);
        }

        [Fact]
        public void AConnectorWhoseServerStopsEndsDisconnectedWithAnError()
        {
            var client = Connect();
            Run(0.2f);
            // The server stops listening while the connector is connected, and one Run later the
            // connector is disconnected with a RemoteConnectionClose error.
            _server.StopListening();
            Run(0.2f);

            Assert.Equal(BattleConnectionState.Disconnected, client.Item1.State);
            Assert.Contains("error RemoteConnectionClose", client.Item2.Commands);
        }

        private Tuple<BattleMultiplayerConnector, RankedMatchTest.Received> Connect()
        {
            var received = new RankedMatchTest.Received();
            var connector = new BattleMultiplayerConnector(received, new BattleCommandFactory());
            connector.Connect("127.0.0.1:" + _server.udpPort);
            _connectors.Add(connector);
            return Tuple.Create(connector, received);
        }

        private static void FindBattle(BattleConnector connector, string battleId)
        {
            connector.SendCommand(new BattleCommandFindBattle { options = new FindBattleOptions { battleId = battleId } });
        }

        /// <summary>
        /// Runs the server and the connectors in frames of a thirtieth of a second.
        /// </summary>
        private void Run(float seconds)
        {
            // Steps of HostRun.FrameSeconds keep these runs on the same frame length as the host
            // tests.
            for (var time = 0f; time < seconds; time += HostRun.FrameSeconds)
            {
                _server.Update(HostRun.FrameSeconds);
                _connectors.ForEach(connector => connector.Update(HostRun.FrameSeconds));
            }
        }

        public void Dispose()
        {
            // Disconnecting first and running 0.1 s gives the connectors and the server frames to
            // handle the disconnects before the server stops listening.
            _connectors.ForEach(connector => connector.Disconnect());
            Run(0.1f);
            _server.StopListening();
        }

        void BattleTestServerLogger.LogException(Exception ex)
        {
        }

        void BattleTestServerLogger.Log(string s)
        {
        }
    }
}
