/*
 * Unity component that owns a BattleTestServer, acts as its logger by forwarding to DLog, and
 * drives it from the frame loop. Inspector values for port and command logging are copied in Start
 * before listening begins, so later edits to them are not applied.
 */
using Assets.Scripts.Utils.Log;
using System;
using UnityEngine;

namespace Assets.Scripts.Game.Battle.TestServer
{
    public class BattleTestServerBehavior : MonoBehaviour, BattleTestServerLogger, IBattleTestServer
    {
        private BattleTestServer _battleTestServer;
        public int UdpPort = 8999;
        public bool LogCommands = true;

        public bool Listening
        {
            get { return _battleTestServer.Listening; }
        }

        public void Start()
        {
            _battleTestServer = new BattleTestServer(this);

            _battleTestServer.udpPort = UdpPort;
            _battleTestServer.logCommands = LogCommands;

            StartListening();
        }

        public void StartListening()
        {
            _battleTestServer.StartListening();
        }

        public void StopListening()
        {
            _battleTestServer.StopListening();
        }

        public void LogException(Exception ex)
        {
            DLog.Exception(ex);
        }

        public void Log(string s)
        {
            DLog.Info(s);
        }

        public void Update()
        {
            // Unscaled time keeps the 0.2-second time commands and the timeouts on real time even
            // when Time.timeScale changes.
            _battleTestServer.Update(UnityEngine.Time.unscaledDeltaTime);
        }

        public void OnGUI()
        {
            if (_battleTestServer.NetServer != null)
            {
                var info = "\n\nServer Running!";
                info += "\nServer IP: " + Network.player.ipAddress;
                info += "\nActive matches: " + _battleTestServer.Matches.Count;
            }
        }

        /// <summary>
        /// Reports the object's own active flag, not whether it is active in the hierarchy.
        /// </summary>
        public bool isActive()
        {
            return gameObject.activeSelf;
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }
    }
}
