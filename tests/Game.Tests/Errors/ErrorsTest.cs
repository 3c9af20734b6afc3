/*
 * Checks how the host handles server failures: a client below the server's minimum version, a
 * server down at start, an expired session, failures while searching for a match, and a dropped
 * battle connection. Each case causes the failure through ServerSettings, by stopping the server
 * or by disconnecting the battle client, runs simulated frames with HostRun and asserts which
 * screens are open. Thread.Sleep appears where the server's session lifetime needs real time to
 * pass, since HostRun's frames do not advance the wall clock.
 */
using System.Threading;
using GameServer;
using Tests.Preferences;
using Xunit;

namespace Tests.Errors
{
    public class ErrorsTest
    {
        [Fact]
        public void AClientOlderThanTheServerTakesGetsTheUpdatePopUpWhoseAcceptOpensTheStore()
        {
            // The test expects the host to count as older than 2.0.0, so start-up ends at the
            // update popup instead of the main screen.
            using (var host = new HostRun(settings => settings.MinClientVersion = "2.0.0"))
            {
                host.RunUntilOpen("GenericPopup");
                Assert.Contains("TitleText: Nueva versión disponible", host.Screens());
                // Accept logs an OpenURL to the market scheme, and the popup stays open with the
                // main screen never reached.
                var log = PreferencesTest.Log(() => host.Do("click AcceptButton", "frames 2"));
                Assert.Contains("OpenURL: market://", log);
                Assert.True(HostRun.IsOpen("GenericPopup") && !HostRun.IsOpen("MainScreen"));
            }
        }

        [Fact]
        public void WithTheServerDownTheErrorPopUpRetriesTheStartUntilTheServerIsBack()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                // With the server stopped before the first frame, start-up fails into the error
                // popup. Accepting retries, and the popup returns while the server stays down.
                host.Server.Stop();
                host.RunUntilOpen("GenericPopup");
                Assert.Contains("TitleText: ¡Vaya!", host.Screens());
                host.Do("click AcceptButton", "frames 2");
                Assert.True(HostRun.IsOpen("GenericPopup"));

                // A new Server on the same settings object, and so the same port, brings the
                // server back. The next accept's retry reaches the main screen, leaving neither
                // the popup nor the splash open.
                using (var server = new Server(host.Settings))
                {
                    server.Start();
                    host.Do("click AcceptButton");
                    host.RunUntilOpen("MainScreen");
                    host.Do("frames 1");
                    Assert.False(HostRun.IsOpen("GenericPopup") || HostRun.IsOpen("SplashScreen"));
                }
            }
        }

        [Fact]
        public void AnUpgradeOnAnExpiredSessionBringsThePopUpWhoseAcceptLogsInAnewIntoTheMainScreen()
        {
            using (var host = new HostRun(settings =>
            {
                settings.NewPlayersSkipTutorial = true;
                // A 1 s lifetime, so the 1.1 s real sleep below makes sure the session has expired
                // before the upgrade is sent.
                settings.SessionLifetimeSeconds = 1;
            }))
            {
                host.RunUntilOpen("MainScreen");
                // The session's lifetime runs on the server's wall clock.
                Thread.Sleep(1100);
                host.Do("click Campeones", "seconds 1", "click GRD", "frames 1", "click Info", "seconds 1",
                    "click Mejorar", "frames 2");
                Assert.Contains("TitleText: ¡Vaya!", host.Screens());
                host.Do("click AcceptButton", "frames 1");
                // Accepting goes back to the splash and closes the stats screen. A fresh login
                // from there reaches the main screen with no popup left.
                Assert.True(HostRun.IsOpen("SplashScreen") && !HostRun.IsOpen("UnitStatsScreen"));
                host.RunUntilOpen("MainScreen");
                host.Do("frames 1");
                Assert.False(HostRun.IsOpen("GenericPopup"));
            }
        }

        [Fact]
        public void AMatchmakingRefusalGoesBackToTheSplashAndAFailedSearchToTheMainScreen()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                host.Do("frames 2");
                // Raising the minimum version after login makes the server refuse the match
                // request. The host leaves the searching screen for the splash with the update
                // popup.
                host.Settings.MinClientVersion = "2.0.0";
                host.Do("click BattleButton");
                Assert.True(HostRun.IsOpen("SearchingOpponentScreen"));
                host.RunUntilOpen("GenericPopup");
                Assert.Contains("[SplashScreen]", host.Screens());
                Assert.Contains("TitleText: Nueva versión disponible", host.Screens());
            }
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                host.Do("frames 2");
                // A stopped server makes the search fail, and within 3 frames the host is back on
                // the main screen.
                host.Server.Stop();
                host.Do("click BattleButton");
                Assert.True(HostRun.IsOpen("SearchingOpponentScreen"));
                host.Do("frames 3");
                Assert.True(HostRun.IsOpen("MainScreen") && !HostRun.IsOpen("SearchingOpponentScreen"));
            }
            // An expired session during the search ends the same way as a stopped server: the main
            // screen and no searching screen.
            using (var host = new HostRun(settings =>
            {
                settings.NewPlayersSkipTutorial = true;
                settings.SessionLifetimeSeconds = 1;
            }))
            {
                host.RunUntilOpen("MainScreen");
                host.Do("frames 2");
                Thread.Sleep(1100);
                host.Do("click BattleButton");
                Assert.True(HostRun.IsOpen("SearchingOpponentScreen"));
                host.Do("frames 3");
                Assert.True(HostRun.IsOpen("MainScreen") && !HostRun.IsOpen("SearchingOpponentScreen"));
            }
        }

        [Fact]
        public void ALostBattleConnectionShowsTheErrorScreenForThreeSecondsThenTheMainScreen()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                host.Do("frames 2", "click TrainingButton");
                host.RunUntilOpen("BattleScreen");
                // Dropping the battle connection directly. At 2.5 s the error screen still holds
                // the main screen back, and by 3.5 s the main screen has replaced both the error
                // and the battle screens.
                ApplicationContext.Get().GetApplicationComponent().GetBattleClient().Disconnect();
                host.Do("seconds 2.5");
                Assert.True(HostRun.IsOpen("BattleErrorScreen") && !HostRun.IsOpen("MainScreen"));
                host.Do("seconds 1");
                Assert.True(HostRun.IsOpen("MainScreen"));
                Assert.False(HostRun.IsOpen("BattleErrorScreen") || HostRun.IsOpen("BattleScreen"));
            }
        }
    }
}
