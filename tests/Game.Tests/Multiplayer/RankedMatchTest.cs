/*
 * Plays a ranked match end to end. The host and a second player, driven at the connector level by
 * OtherPlayer, meet through the REST server's matchmaking and the battle test server, play cards
 * and must receive the same battle commands. Control runs through REST login and matchmaking, then
 * the UDP connect, ServerInfo, login and find-battle, and then lockstep commands until the match
 * ends. A second match with no matchmaking wait pairs the lone player with a bot and checks that
 * its result comes back as the title. Received records commands as text so that both streams can
 * be compared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Assets.Scripts.Game.Battle.Data;
using DeterministicSimulation;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Multiplayer
{
    public class RankedMatchTest
    {
        [Fact]
        public void TwoPlayersMeetThroughTheTestServerAndALonePlayerGetsABot()
        {
            // The UDP port is chosen first because the REST server's settings must carry the
            // battle server address before the host starts. The application's test server is then
            // set to that same port.
            var address = "127.0.0.1:" + FreeUdpPort();
            using (var host = new HostRun(settings =>
                   {
                       settings.NewPlayersSkipTutorial = true;
                       settings.MultiplayerServerAddress = address;
                   }))
            {
                var testServer = ApplicationContext.Get().BattleTestServer;
                testServer.UdpPort = int.Parse(address.Split(':')[1]);
                host.RunUntilOpen("MainScreen");

                // A second player asks for a match over REST while this one clicks the battle button.
                var other = new GameObject("OtherPlayer").AddComponent<OtherPlayer>();
                // FindMatch blocks for the login but leaves the matchmaking request pending. Match
                // is set by a continuation, and RunUntil polls it while the host's frames run its
                // own request.
                other.FindMatch(host.Server.BaseUrl);
                host.Do("frames 2", "click BattleButton");
                host.RunUntil(() => other.Match != null, 10, "matchmaking");
                var match = JObject.Parse(other.Match);
                // The opponent must be the host, a human, and not a bot.
                Assert.True((bool)match["matchmakingOpponent"]["human"]);
                other.Connect((string)match["multiplayerServerUrl"], (string)match["matchId"]);
                var mine = new Received();
                // A recorder on the host's battle client, so the host's command stream can be
                // compared with the other player's.
                ApplicationContext.Get().GetApplicationComponent().GetBattleClient().AddListener(mine);
                host.RunUntilOpen("BattleScreen");

                var game = Contexts.sharedInstance.game;
                var spawns = new List<string>();
                // Each spawn is recorded as side, unit code and lane when a spawn entity enters
                // the group.
                game.GetGroup(GameMatcher.SpawnUnit).OnEntityAdded += (group, entity, index, component) =>
                    spawns.Add((entity.spawnUnit.Enemy ? "enemy " : "me ") + entity.spawnUnit.Unit.GetCode() + " " +
                               entity.spawnUnit.Lane);
                host.Do("seconds 10");
                // The first own slot whose card is not an ITMA code. Dragging its position to lane
                // 0 plays it, and the other player's SOL in lane 2 shows up as an enemy spawn.
                var slot = game.GetGroup(GameMatcher.Slot).GetEntities()
                    .First(entity => !entity.isEnemy && !entity.slot.Unit.GetCode().StartsWith("ITMA")).slot;
                host.Do("drag " + slot.Position + " 0");
                other.Play("SOL", 2);
                host.Do("seconds 2");
                Assert.Contains("me " + slot.Unit.GetCode() + " 0", spawns);
                Assert.Contains("enemy SOL 2", spawns);

                // Both get the same commands at the same locksteps, each one's card play included.
                host.RunUntil(() => game.hasMatchEnded, 130, "the end of the match");
                host.RunUntilOpen("MatchOverScreen");
                // The host's commands must match the start of the other player's list. They must
                // hold exactly two player events, one for each card played, and an EndBattle.
                Assert.Equal(mine.Commands, other.Commands.Take(mine.Commands.Count));
                Assert.Equal(2, mine.Commands.Count(command => command.StartsWith("PlayerEvent")));
                Assert.Contains(mine.Commands, command => command.StartsWith("EndBattle"));

                // Nothing tells the REST server who won: it answers a draw, ratings unchanged.
                host.Do("frames 2");
                Assert.Contains("ResultTitle: Empate", host.Screens());
                // After DoneButton the unchanged rating prints as 0.
                host.Do("click DoneButton", "frames 2");
                Assert.Contains("EloCount: 0", host.Screens());

                // Alone, the player gets a bot; the result is reported and comes back as the title.
                host.Settings.MatchmakingWaitSeconds = 0;
                host.Do("click BattleButton");
                host.RunUntilOpen("BattleScreen");
                // Read again so that the wait below watches the bot match's context rather than
                // the first match's.
                game = Contexts.sharedInstance.game;
                host.RunUntil(() => game.hasMatchEnded, 130, "the end of the bot match");
                var result = game.matchEnded.MatchResult;
                host.RunUntilOpen("MatchOverScreen");
                host.Do("frames 2");
                // Win maps to ¡Victoria!, Lose to Derrota, and anything else to Empate.
                var title = result == MatchResult.Win ? "¡Victoria!" : result == MatchResult.Lose ? "Derrota" : "Empate";
                Assert.Contains("ResultTitle: " + title, host.Screens());
                // HostRun's Dispose stops only the REST server, so the battle test server stops
                // listening here.
                testServer.StopListening();
            }
        }

        /// <summary>
        /// Binding port 0 lets the system pick a free UDP port, which is released when the socket
        /// is disposed.
        /// </summary>
        internal static int FreeUdpPort()
        {
            using (var socket = new UdpClient(0))
            {
                return ((IPEndPoint)socket.Client.LocalEndPoint).Port;
            }
        }

        /// <summary>
        /// The commands a client receives, as type, lockstep and event.
        /// </summary>
        internal class Received : IBattleConnectionClientListener
        {
            /// <summary>
            /// One entry per command: type, lockstep id, then the player event's JSON, the login
            /// state or nothing. Errors are added as "error " plus their text.
            /// </summary>
            public readonly List<string> Commands = new List<string>();

            public void OnBattleConnectionStateChanged(BattleConnectionState state)
            {
            }

            public void OnBattleCommandReceived(BattleCommand command)
            {
                var playerEvent = command as BattleCommandPlayerEvent;
                var login = command as BattleCommandLoginResponse;
                Commands.Add(command.Type + " " + command.LockStepId + " " +
                             (playerEvent != null ? playerEvent.EventDataJson : login != null ? login.State.ToString() : ""));
            }

            public void OnBattleConnectionError(string error)
            {
                Commands.Add("error " + error);
            }
        }

        /// <summary>
        /// A second player at the connector level: it logs in over REST, asks for a match, then
        /// logs in to the battle server, finds the match and plays cards, as BattleStateFinding does.
        /// </summary>
        public class OtherPlayer : MonoBehaviour, IBattleConnectionClientListener
        {
            /// <summary>
            /// Stepped from Update, with the frame's unscaled time, since this client belongs to no
            /// host component.
            /// </summary>
            private readonly BattleConnectionClient _client = new BattleConnectionClient(new BattleCommandFactory());
            private readonly Received _received = new Received();
            private string _userId, _matchId;

            public List<string> Commands
            {
                get { return _received.Commands; }
            }

            /// <summary>
            /// The matchmaking answer, once it came.
            /// </summary>
            public string Match;

            public void FindMatch(string restUrl)
            {
                var http = new HttpClient();
                // Logs in with an empty JSON body and takes userId and sessionId from
                // userLoginResponse. The matchmaking request carries the session and a 1.0.0
                // version header.
                var login = JObject.Parse(http.PostAsync(restUrl + "/login", new StringContent("{}")).Result.Content
                    .ReadAsStringAsync().Result)["userLoginResponse"];
                _userId = (string)login["userId"];
                var request = new HttpRequestMessage(HttpMethod.Post, restUrl + "/players/" + _userId + "/matchmaking");
                request.Headers.Add("sessionId", (string)login["sessionId"]);
                request.Headers.Add("version", "1.0.0");
                // Not awaited: the answer arrives as a string in Match, and the test polls it.
                http.SendAsync(request).ContinueWith(answer => Match = answer.Result.Content.ReadAsStringAsync().Result);
            }

            public void Connect(string server, string matchId)
            {
                _matchId = matchId;
                _client.ConnectorType = ConnectorType.Multiplayer;
                _client.AddListener(_received);
                _client.AddListener(this);
                _client.Connect(server);
            }

            public void Play(string card, int lane)
            {
                _client.SendUseCard(lane, card, fint.zero.ToString(), _userId);
            }

            /// <summary>
            /// As a MonoBehaviour's Update it runs with the engine's frames, so the client advances
            /// alongside the host.
            /// </summary>
            public void Update()
            {
                _client.Update(Time.unscaledDeltaTime);
            }

            public void OnBattleConnectionStateChanged(BattleConnectionState state)
            {
            }

            public void OnBattleCommandReceived(BattleCommand command)
            {
                // Answers the handshake in order: ServerInfo leads to a login with the REST user
                // id, and any login response leads to finding the battle by match id.
                if (command.Type == BattleCommandType.ServerInfo)
                {
                    _client.SendLogin(_userId, "key", "Jugador " + _userId);
                }
                else if (command.Type == BattleCommandType.LoginResponse)
                {
                    _client.SendFindBattle(new FindBattleOptions { battleId = _matchId });
                }
            }

            public void OnBattleConnectionError(string error)
            {
            }
        }
    }
}
