/*
 * Runs one test battle between two clients as a state machine. Clients join while it waits for
 * players, and the battle starts once every client has asked for a battle. The server then paces
 * the battle by sending a time command every few simulation steps until the fixed duration runs
 * out. The server polls Update each frame, and it returns false when the match should be dropped;
 * any exception inside it has the same effect. Every outgoing command is stamped with a lock-step
 * id derived from the step counter, and player events from a client go out through the same path.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Utils.Log;
using LiteNetLib;
using UnityEngine;

namespace Assets.Scripts.Game.Battle.TestServer
{
    public class BattleTestMatch
    {
        /// <summary>
        /// A time command goes out every 4 simulation steps, which at 20 steps per second is one
        /// every 0.2 seconds. Lock-step ids are step counts divided by 4.
        /// </summary>
        const int DelayBetweenTimeDispatchInSteps = 4;
        const int StepsPerSecond = 20;
        /// <summary>
        /// At 20 steps per second this gives battleDurationInSteps = 3600, so 900 time commands are
        /// sent before the end command.
        /// </summary>
        const int BattleDurationInSeconds = 3*60;

        private BattleTestMatchState state = BattleTestMatchState.WaitingPlayers;
        /// <summary>
        /// Seconds spent in the current state; SwitchToState resets it, and Update uses it for the
        /// 5-second timeouts.
        /// </summary>
        private float stateTime = 0.0f;
        private readonly List<BattleTestMatchClient> clients = new List<BattleTestMatchClient>();
        private bool reportCompleted;

        private readonly BattleTestServer testServer;

        private int battleStepsPerSecond;
        private int battleDurationInSteps;
        /// <summary>
        /// Simulation steps already covered by sent time commands, advanced by 4 in each
        /// DispatchTime.
        /// </summary>
        private int battleSteps; // battleTime
        /// <summary>
        /// Countdown in seconds to the next time command. Playing subtracts frame time from it and
        /// DispatchTime adds 0.2 back. It is not reset at battle start, so it begins from zero.
        /// </summary>
        private float nextTimeDispatchTime;

        private FindBattleOptions findOptions;

        /// <summary>
        /// The creating client becomes the first member, and its FindOptions, including the battle
        /// id the server groups by, become the match's options.
        /// </summary>
        public BattleTestMatch(BattleTestServer testServer, BattleTestMatchClient client)
        {
            this.testServer = testServer;
            findOptions = client.FindOptions;
            AddClient(client);
        }

        public bool IsReady
        {
            get { return clients.Count == 2; }
        }

        public FindBattleOptions FindOptions
        {
            get { return findOptions; }
        }

        public BattleTestMatchState State
        {
            get { return state; }
        }

        public List<BattleTestMatchClient> Clients
        {
            get { return clients; }
        }

        public void OnPeerDisconnected(NetPeer peer)
        {
            var client = clients.Find(x => x.Peer == peer);
            if (client != null)
            {
                // Once the battle has started, the client stays in the list with its connection
                // flag cleared, so its Update returns early.
                client.OnPeerDisconnected();

                // If the battle have not started yet, we allow the client to join again in another connection
                if (state == BattleTestMatchState.WaitingPlayers)
                {
                    clients.Remove(client);
                }
            }
        }

        public void OnPeerDataReceived(NetPeer peer, byte[] data)
        {
            var client = clients.Find(x => x.Peer == peer);
            if (client != null)
            {
                client.OnPeerDataReceived(data);
            }
        }

        /// <summary>
        /// Asks the server to drop each client that still counts as connected; the list itself is
        /// kept.
        /// </summary>
        public void Clear()
        {
            DLog.Info("Disconnecting clients");
            foreach (var client in clients)
            {
                client.Disconnect();
            }
        }

        private void SwitchToState(BattleTestMatchState state)
        {
            this.state = state;
            this.stateTime = 0.0f;
        }

        public void AddClient(BattleTestMatchClient client)
        {
            // Clients offered after the battle has begun are ignored.
            if (state != BattleTestMatchState.WaitingPlayers)
            {
                return;
            }

            // The back-reference lets the client pass player events and battle-finished reports to
            // this match.
            client.SetMatch(this);

            clients.Add(client);

            if (IsReady)
            {
                SwitchToState(BattleTestMatchState.WaitingStartBattle);
            }
        }

        /// <summary>
        /// The same command object is stamped and then sent to every client, including one that
        /// sent it. With a forced step, the id is that step divided by 4, so step 8 gives 2.
        /// Otherwise it is the rounded-up quarter of GetCurrentTimeStep: battleSteps 8 gives 12 and
        /// id 3, the id of the next time command.
        /// </summary>
        public void SendCommandToAllClients(BattleCommand cmd, int forcedTimeStep = -1)
        {
            if (forcedTimeStep >= 0)
            {
                cmd.LockStepId = forcedTimeStep / DelayBetweenTimeDispatchInSteps;
            }
            else
            {
                cmd.LockStepId = (int)Math.Ceiling((decimal)GetCurrentTimeStep() / DelayBetweenTimeDispatchInSteps);
            }
            if (testServer.logCommands)
            {
                testServer.Logger.Log("TestServer.BattleTestMatch Sending command: " + cmd.Type + " to all clients with timeStep " + cmd.LockStepId);
            }
            foreach (var client in clients)
            {
                client.SendCommand(cmd);
            }
        }


        /// <summary>
        /// Stamps the command the same way as SendCommandToAllClients, but skips clientToIgnore,
        /// compared by reference.
        /// </summary>
        public void SendCommandToAllClientsExceptOne(BattleCommand cmd, BattleTestMatchClient clientToIgnore, int forcedTimeStep = -1)
        {
            if (forcedTimeStep >= 0)
            {
                cmd.LockStepId = forcedTimeStep / DelayBetweenTimeDispatchInSteps;
            }
            else
            {
                cmd.LockStepId = (int)Math.Ceiling((decimal)GetCurrentTimeStep() / DelayBetweenTimeDispatchInSteps);
            }
            if (testServer.logCommands)
            {
                testServer.Logger.Log("TestServer.BattleTestMatch Sending command: " + cmd.Type + " to all clients with timeStep " + cmd.LockStepId);
            }
            foreach (var client in clients)
            {
                if (client != clientToIgnore)
                {
                    client.SendCommand(cmd);
                }
            }
        }

        /// <summary>
        /// Called once at battle start and then from Playing whenever the countdown expires. While
        /// steps remain, it adds 4 steps and sends a time command stamped with the new count, so 0
        /// becomes 4 with id 1. Once 3600 steps are covered, it sends the end command instead and
        /// leaves Playing, so no more dispatches happen.
        /// </summary>
        private void DispatchTime()
        {
            if (battleSteps < battleDurationInSteps)
            {
                // Seconds per time command: 4 / 20 = 0.2.
                var dtPerTimeDispatch = (float)(DelayBetweenTimeDispatchInSteps)/battleStepsPerSecond;
                nextTimeDispatchTime += dtPerTimeDispatch;

                battleSteps += DelayBetweenTimeDispatchInSteps;

                var cmdTime = new BattleCommandTime();
                SendCommandToAllClients(cmdTime, battleSteps);
            }
            else
            {
                var battleFinished = new BattleCommandEndBattle();
                SendCommandToAllClients(battleFinished);

                SwitchToState(BattleTestMatchState.WaitingFinishBattle);
            }
        }

        /// <summary>
        /// One dispatch interval past the last sent time step, so unforced commands get the id of
        /// the next time command rather than the one already sent.
        /// </summary>
        private int GetCurrentTimeStep()
        {
            return battleSteps + DelayBetweenTimeDispatchInSteps;
        }

        /// <summary>
        /// Each client gets one Update per call after the state logic, and each such Update reads
        /// at most one queued command.
        /// </summary>
        public bool Update(float deltaTime)
        {
            stateTime += deltaTime;

            bool disconnectAllAndRemoveMatch = false;

            try
            {
                switch (state)
                {
                    case BattleTestMatchState.WaitingPlayers:
                        // Clients whose login was rejected are removed here, which frees their
                        // slot.
                        RemoveClientsWithInvalidLogin();
                        if (IsReady)
                        {
                            SwitchToState(BattleTestMatchState.WaitingStartBattle);
                        }
                        else if (stateTime > 5.0f)
                        {
                            // A match still short of players 5 seconds after entering this state
                            // is torn down.
                            disconnectAllAndRemoveMatch = true;
                        }
                        break;
                    case BattleTestMatchState.WaitingStartBattle:
                        RemoveClientsWithInvalidLogin();
                        if (IsReady)
                        {
                            // The battle starts only once every client has sent its find-battle
                            // request and is in WaitingStartBattle.
                            var waitingClients = 0;
                            for (int i = 0; i < clients.Count; ++i)
                                if (clients[i].State == BattleTestMatchClientState.WaitingStartBattle)
                                    waitingClients += 1;

                            if (waitingClients == clients.Count)
                            {
                                for (int i = 0; i < clients.Count; ++i)
                                    clients[i].SwitchToState(BattleTestMatchClientState.Playing);

                                // Battle info is rebuilt from the constants at each start: 20
                                // steps per second, 4 steps per lock step, and the players in join
                                // order, all marked human.
                                var startBattleCommand = new BattleCommandStartBattle();
                                startBattleCommand.BattleInfo = new BattleInfoData();

                                battleStepsPerSecond = StepsPerSecond;
                                battleDurationInSteps = BattleDurationInSeconds * battleStepsPerSecond;
                                battleSteps = 0;

                                startBattleCommand.BattleInfo.StepsPerLockStep = DelayBetweenTimeDispatchInSteps;
                                startBattleCommand.BattleInfo.StepsPerSecond = StepsPerSecond;

                                startBattleCommand.BattleInfo.players = new BattlePlayerData[clients.Count];
                                for (int i = 0; i < clients.Count; ++i)
                                {
                                    clients[i].Player.PlayerType = PlayerType.Human;
                                    startBattleCommand.BattleInfo.players[i] = clients[i].Player;
                                }

                                // Sent with battleSteps 0, so it gets lock-step id 1, the same id
                                // as the time command dispatched right after it.
                                SendCommandToAllClients(startBattleCommand);

                                DispatchTime();

                                SwitchToState(BattleTestMatchState.Playing);
                            }
                        }
                        else
                        {
                            // A client was removed, so the match reopens for joining.
                            SwitchToState(BattleTestMatchState.WaitingPlayers);
                        }
                        break;
                    case BattleTestMatchState.Playing:
                    {
                        // At most one time command goes out per frame. After a 0.5 s frame the
                        // countdown is -0.3, and after the dispatch it is -0.1, so the following
                        // frames keep dispatching until the countdown is positive again.
                        nextTimeDispatchTime -= deltaTime;
                        if (nextTimeDispatchTime <= 0.0f)
                        {
                            DispatchTime();
                        }
                    }
                        break;
                    case BattleTestMatchState.WaitingFinishBattle:
                        // Waits for a client's battle-finished report, which FinishBattle turns
                        // into the next state.
                        break;
                    case BattleTestMatchState.WaitingReportBattleFinished:
                        // FinishBattle sets reportCompleted when it enters this state, so the end
                        // is normally sent on the next frame.
                        if (reportCompleted || stateTime > 5.0f)
                        {
                            var battleFinished = new BattleCommandEndBattle();
                            SendCommandToAllClients(battleFinished);
                            // The clients run a lockstep only once its time command is in.
                            SendCommandToAllClients(new BattleCommandTime());

                            // Clients stay connected for 5 more seconds before the match is torn
                            // down.
                            SwitchToState(BattleTestMatchState.Ended);
                        }
                        break;
                    case BattleTestMatchState.Ended:
                        if (stateTime > 5.0f)
                        {
                            disconnectAllAndRemoveMatch = true;
                        }
                        break;
                }

                foreach (var client in clients)
                {
                    client.Update();
                }
            }
            catch (Exception)
            {
                // Any failure in the state logic or in a client update ends the match instead of
                // reaching the server loop.
                disconnectAllAndRemoveMatch = true;
            }

            if (disconnectAllAndRemoveMatch)
            {
                Clear();
            }

            return !disconnectAllAndRemoveMatch;
        }

        /// <summary>
        /// Called from a client's battle-finished report. Only the first report while the battle is
        /// running or ending counts; later reports arrive in another state and are ignored.
        /// </summary>
        public void FinishBattle(BattleCommandBattleFinished cmdBattleFinished)
        {
            // We could receive multiple battle finished
            if (state != BattleTestMatchState.Playing && state != BattleTestMatchState.WaitingFinishBattle)
            {
                return;
            }

            SwitchToState(BattleTestMatchState.WaitingReportBattleFinished);

            reportCompleted = true;
        }

        private void RemoveClientsWithInvalidLogin()
        {
            // Walks backwards so RemoveAt does not shift entries that are not yet checked.
            for (int i = clients.Count - 1; i >= 0; --i)
            {
                if (clients[i].State == BattleTestMatchClientState.InvalidLogin)
                {
                    // Note: We just remove the client.
                    clients.RemoveAt(i);
                }
            }
        }
    }
}
