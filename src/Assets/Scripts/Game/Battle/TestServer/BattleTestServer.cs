/*
 * Hosts the test battle service over LiteNetLib. Network events create a client per connected
 * peer, route its bytes and flag disconnects, while Update polls those events and then advances
 * waiting clients and running matches. A client stays in the waiting list until its state shows a
 * find-battle request, then moves into the match for its battle id, opening a new match if none
 * exists. The two dictionaries map each peer to its waiting client or its match and must be kept
 * in step with the lists beside them. Event handlers run inside PollEvents, so all state is
 * touched from the caller of Update.
 */
using System;
using System.Collections.Generic;
using LiteNetLib;
using Assets.Scripts.Utils.Log;

namespace Assets.Scripts.Game.Battle.TestServer
{
    public class BattleTestServer
    {
        /// <summary>
        /// Read when StartListening runs; a change takes effect only on the next start.
        /// </summary>
        public int udpPort = 8999;

        public bool logCommands = false;
        private List<BattleTestMatchClient> waitingClients = new List<BattleTestMatchClient>();
        /// <summary>
        /// Peer lookup for waitingClients. A client's peer moves from here to peerToMatch when it
        /// joins a match.
        /// </summary>
        private Dictionary<NetPeer, BattleTestMatchClient> peerToWaitingClient = new Dictionary<NetPeer, BattleTestMatchClient>();

        private List<BattleTestMatch> matches = new List<BattleTestMatch>();
        private Dictionary<NetPeer, BattleTestMatch> peerToMatch = new Dictionary<NetPeer, BattleTestMatch>();

        private NetServer netServer;
        private BattleTestServerLogger logger;

        public BattleTestServer(BattleTestServerLogger logger)
        {
            this.logger = logger;
        }

        public NetServer NetServer
        {
            get { return netServer; }
        }

        public BattleTestServerLogger Logger
        {
            get { return logger; }
        }

        public List<BattleTestMatch> Matches
        {
            get { return matches; }
        }

        public bool Listening
        {
            get { return netServer != null; }
        }

        /// <summary>
        /// Does nothing while already listening. The server accepts up to 512 peers presenting the
        /// given connection key, runs its network logic every 20 ms, resends unacknowledged
        /// reliable packets after 50 ms and pings every 2 s. If setup throws, the error is logged
        /// and all state is reset through StopListening.
        /// </summary>
        public void StartListening()
        {
            if (netServer == null)
            {
                try
                {
                    EventBasedNetListener listener = new EventBasedNetListener();
                    listener.PeerConnectedEvent += NetListener_PeerConnectedEvent;
                    listener.PeerDisconnectedEvent += NetListener_PeerDisconnectedEvent; ;
                    listener.NetworkReceiveEvent += NetListener_NetworkReceiveEvent; ;
                    listener.NetworkErrorEvent += NetListener_NetworkErrorEvent;
                    netServer = new NetServer(listener, 512, "ProtoRTS");
                    netServer.UpdateTime = 20;
                    netServer.ReliableResendTime = 50;
                    netServer.PingInterval = 2000; // Every two seconds, ping the client
                    netServer.Start(udpPort);
                }
                catch (Exception ex)
                {
                    this.logger.LogException(ex);
                    StopListening();
                }
            }
        }

        /// <summary>
        /// Clients are grouped by the battleId they asked for. Returns false only when a match for
        /// that id exists and has left WaitingPlayers. Otherwise the client joins that match or
        /// starts a new one, whose constructor adds it.
        /// </summary>
        bool AddClientToMatch(BattleTestMatchClient client)
        {
            var battleId = client.FindOptions.battleId;
            foreach (var match in matches)
            {
                if (match.FindOptions.battleId == battleId)
                {
                    if (match.State == BattleTestMatchState.WaitingPlayers)
                    {
                        peerToMatch.Add(client.Peer, match);
                        match.AddClient(client);
                        return true;
                    }
                    else
                    {
                        return false; // Team is already playing!
                    }
                }
            }

            var newMatch = new BattleTestMatch(this, client);
            matches.Add(newMatch);

            peerToMatch.Add(client.Peer, newMatch);
            return true;
        }

        void NetListener_PeerConnectedEvent(NetPeer peer)
        {
            DLog.Info("Peer connected from " + peer.EndPoint);

            // The client sends its welcome command from its constructor, so every connecting peer
            // is greeted at once.
            var client = new BattleTestMatchClient(peer, this);
            waitingClients.Add(client);
            peerToWaitingClient.Add(peer, client);
        }

        void NetListener_PeerDisconnectedEvent(NetPeer peer, DisconnectReason disconnectReason, int socketErrorCode)
        {
            DLog.Info("Peer disconnected from " + peer.EndPoint);
            // Waiting clients are only flagged here. Their Update then returns false, so
            // UpdateWatingClients removes them on its next pass.
            if (peerToWaitingClient.ContainsKey(peer))
            {
                var waitingClient = peerToWaitingClient[peer];
                waitingClient.OnPeerDisconnected();
            }
            else if (peerToMatch.ContainsKey(peer))
            {
                var match = peerToMatch[peer];
                peerToMatch.Remove(peer);
                match.OnPeerDisconnected(peer);
                // The match is dropped as soon as its last client is gone.
                if (match.Clients.Count == 0)
                {
                    matches.Remove(match);
                }
            }
        }

        void NetListener_NetworkReceiveEvent(NetPeer peer, LiteNetLib.Utils.NetDataReader reader)
        {
            // Data from peers found in neither map is ignored.
            if (peerToWaitingClient.ContainsKey(peer))
            {
                var waitingPeerClient = peerToWaitingClient[peer];
                waitingPeerClient.OnPeerDataReceived(reader.GetBytes());
            }
            else if (peerToMatch.ContainsKey(peer))
            {
                var match = peerToMatch[peer];
                match.OnPeerDataReceived(peer, reader.GetBytes());
            }
        }

        void NetListener_NetworkErrorEvent(NetEndPoint endPoint, int socketErrorCode)
        {
            if (logCommands)
            {
                logger.Log("Network error from " + endPoint + ", socketErrorCode: " + socketErrorCode);
            }
        }

        public void StopListening()
        {
            if (netServer != null)
            {
                netServer.Stop();
                netServer = null;
            }
            matches.Clear();
            peerToMatch.Clear();
            waitingClients.Clear();
            peerToWaitingClient.Clear();
        }

        /// <summary>
        /// Polling first lets connect, data and disconnect events land before clients and matches
        /// act in the same frame.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (netServer != null)
            {
                netServer.PollEvents();

                UpdateWatingClients();
                UpdateMatches(deltaTime);
            }
        }

        private void UpdateWatingClients()
        {
            // Iterates backwards because entries are removed in place.
            for (int i = waitingClients.Count - 1; i >= 0; --i)
            {
                var client = waitingClients[i];

                if (!client.Update() || client.State == BattleTestMatchClientState.InvalidLogin)
                {
                    // There was an error in the connection, peer not connected or at other state
                    var clientPeer = client.Peer;
                    client.Clear();
                    waitingClients.RemoveAt(i);
                    if (clientPeer != null)
                    {
                        peerToWaitingClient.Remove(clientPeer);
                    }
                }
                else if (client.State == BattleTestMatchClientState.WaitingStartBattle)
                {
                    // Failure means the battle id belongs to a match already under way, so the
                    // peer is disconnected and the client is left in the list.
                    if (AddClientToMatch(client))
                    {
                        waitingClients.RemoveAt(i);
                        peerToWaitingClient.Remove(client.Peer);
                    }
                    else
                    {
                        // Couldn't add client to match
                        netServer.DisconnectPeer(client.Peer);
                    }
                }
            }
        }

        private void UpdateMatches(float deltaTime)
        {
            for (int i = matches.Count - 1; i >= 0; --i)
            {
                var currentMatch = matches[i];
                // False means the match has ended or failed; Clear disconnects any clients still
                // connected before the match is dropped.
                if (!currentMatch.Update(deltaTime))
                {
                    currentMatch.Clear();
                    matches.RemoveAt(i);
                }
            }
        }
    }
}
