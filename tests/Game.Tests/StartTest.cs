/*
 * Starts the game with the tutorial skipped and checks that the main screen shows the dock, top
 * bar and a new player's profile values.
 */
using Xunit;

namespace Tests
{
    public class StartTest
    {
        [Fact]
        public void APlayerPastTheTutorialLandsOnTheMainScreenWithTheirProfile()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                // One more second lets the splash screen close and the bars fill in before the
                // screens are read.
                host.RunSeconds(1);

                var screens = host.Screens();
                Assert.DoesNotContain("[SplashScreen]", screens);
                Assert.Contains("[DockScreen]", screens);
                Assert.Contains("BtnTxt: Campeones", screens);
                Assert.Contains("[TopBar]", screens);
                // A new profile shows 100 coins, level 1, name "Jugador 1" and 0 Elo.
                Assert.Contains("SoftCashText: 100", screens);
                Assert.Contains("LevelAmountText: 1", screens);
                Assert.Contains("PlayerName: Jugador 1", screens);
                Assert.Contains("EloCount: 0", screens);
            }
        }
    }
}
