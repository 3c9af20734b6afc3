/*
 * Checks that the new-player form refuses age 0 on its own and keeps the entry through a server
 * error. It also checks that notifications switched off schedule nothing at the next login, by
 * capturing the log across a restart.
 */
using Xunit;

namespace Tests.Preferences
{
    public class PreferencesRulesTest
    {
        [Fact]
        public void TheFormRefusesAgeZeroAloneAndTakesTheEntryAgainAfterAServerError()
        {
            using (var host = new HostRun(settings => settings.NewPlayersCrowns = 1))
            {
                host.RunUntilOpen("PolicyAndServicePopup");
                // Name and gender are filled in but the age is left at 0, so only the age error
                // shows and the form stays open.
                host.Do("frames 2", "type NameUserText Ana", "click GenderMaleButton", "click ConfirmButton", "frames 2");
                var screens = host.Screens();
                Assert.Contains("AgeErrorText", screens);
                Assert.DoesNotContain("NameErrorText", screens);
                Assert.DoesNotContain("GenderErrorText", screens);
                Assert.True(HostRun.IsOpen("PolicyAndServicePopup"));

                host.Server.Stop();
                // Scrolling the wheel by 1 sets age 99, a valid value. With the server stopped,
                // confirming brings the error popup while the form and its confirm button remain.
                host.Do("scroll AgeWheel 1", "click ConfirmButton", "frames 2");
                screens = host.Screens();
                Assert.Contains("ageValue: 99", screens);
                Assert.Contains("TitleText: ¡Vaya!", screens);
                Assert.Contains("BodyText: Algo ha fallado. Inténtalo de nuevo.", screens);
                Assert.Contains("(ConfirmButton)", screens);

                host.Server.Start();
                // Once the server is back, Aceptar closes the popup and the same entry confirms
                // straight into the main screen.
                host.Do("click Aceptar", "click ConfirmButton", "frames 2");
                Assert.True(HostRun.IsOpen("MainScreen"));
            }
        }

        [Fact]
        public void NotificationsSwitchedOffScheduleNothingAtTheNextLogin()
        {
            // The finally turns notifications back on even if an assertion fails, so later tests
            // start with them enabled.
            try
            {
                using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
                {
                    host.RunUntilOpen("MainScreen");
                    host.Do("seconds 1", "click ConfigButton", "frames 2", "toggle Notifications off", "click CloseButton");
                    // Captured across the restart, where the login would schedule notifications.
                    var log = PreferencesTest.Log(() =>
                    {
                        host.Restart();
                        host.RunUntilOpen("MainScreen");
                    });
                    Assert.Contains("Notifications are not enabled", log);
                    Assert.DoesNotContain("Notifications: scheduled", log);
                }
            }
            finally
            {
                // The device's setting outlives the game, as on a phone.
                UTNotifications.Manager.Instance.SetNotificationsEnabled(true);
            }
        }
    }
}
