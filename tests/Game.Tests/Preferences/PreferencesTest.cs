/*
 * Checks the preferences the host keeps across a restart, the new-player form's errors and
 * accepted entries, and the notification lines logged at login and after a crown chest. Log swaps
 * Console.Out around an action to capture what the game writes. Playing finds the single playing
 * AudioSource for a clip so that its volume can be read.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Preferences
{
    public class PreferencesTest
    {
        [Fact]
        public void MusicOffAndSoundDownAreFoundAsLeftAfterARestartWithTheMusicSilent()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                host.RunSeconds(1);
                // Menu music plays at 0.8, which matches a music setting of 4 at 0.2 per step.
                Assert.Equal(0.8f, Playing("Turbo_menu_loop").volume, 3);
                // Turns the music off, sets sound to 2 and opens support, all while the console is
                // captured, then closes the popup.
                var log = Log(() => host.Do("click ConfigButton", "frames 2", "click ToggleMusic", "slider SoundVolume 2",
                    "click Support", "click CloseButton", "frames 2"));
                Assert.Contains("OpenURL: https://support.game.example/", log);
                Assert.False(HostRun.IsOpen("UserPreferencesPopup"));

                host.Restart();
                host.RunUntilOpen("MainScreen");
                host.Do("seconds 1", "click ConfigButton", "frames 2");
                var screens = host.Screens();
                Assert.Contains("ToggleMusic = off", screens);
                Assert.Contains("MusicVolume = 4", screens);
                Assert.Contains("ToggleSound = on", screens);
                Assert.Contains("SoundVolume = 2", screens);
                Assert.Contains("MusicText: Música", screens);
                // No printed text may still carry a TID_ prefix.
                Assert.DoesNotContain("TID_", screens);
                // Muted music plays at volume 0 while its setting of 4 is kept. Sound 2 gives 0.4,
                // the same 0.2 per step.
                Assert.Equal(0f, Playing("Turbo_menu_loop").volume);
                Assert.Equal(0.4f, Playing("Press_button_SFX").volume, 3);
                // The muted music kept its volume.
                host.Do("click ToggleMusic");
                Assert.Equal(0.8f, Playing("Turbo_menu_loop").volume, 3);
            }
        }

        [Fact]
        public void ANewPlayersFormRefusesAnEmptyNameAndAgeZeroThenTheArenaShowsTheName()
        {
            using (var host = new HostRun(settings => settings.NewPlayersCrowns = 1))
            {
                host.RunUntilOpen("PolicyAndServicePopup");
                host.Do("frames 2", "click ConfirmButton", "frames 2");
                var screens = host.Screens();
                Assert.Contains("NameErrorText: Escribe tu nombre", screens);
                Assert.Contains("AgeErrorText: Elige una edad entre 1 y 99", screens);
                Assert.Contains("GenderErrorText: Elige una opción", screens);
                // With nothing entered, all three errors show and the wheel reads 0.
                Assert.Contains("ageValue: 0", screens);
                Assert.DoesNotContain("TID_", screens);

                // A scroll of 0.305 lands on age 30, which is logged as the PlayerAge user
                // property.
                var log = Log(() => host.Do("type NameUserText Ana", "scroll AgeWheel 0.305", "click GenderFemaleButton",
                    "click PrivacyLink", "click ConfirmButton", "frames 2"));
                Assert.Contains("OpenURL: http://company.example/privacy", log);
                Assert.Contains("user property PlayerAge=30", log);
                Assert.True(HostRun.IsOpen("MainScreen"));
                Assert.Contains("PlayerName: Ana", host.Screens());
            }
        }

        [Fact]
        public void TheLogShowsTheNotificationsScheduledAtLoginAndTheCrownChestsOnceItIsOpened()
        {
            using (var host = new HostRun(settings =>
            {
                settings.NewPlayersSkipTutorial = true;
                settings.NewPlayersCrowns = 3;
            }))
            {
                var log = Log(() => host.RunUntilOpen("MainScreen"));
                // Delays of 86400, 259200 and 604800 s are 1, 3 and 7 days. The chest
                // notification, id 30, is absent until a chest is opened.
                Assert.Contains("scheduled 1 in 86400 s: Cartas y Preguntas - ¡Tus campeones te esperan!", log);
                Assert.Contains("scheduled 10 in 259200 s: Cartas y Preguntas - Hace tres días que no juegas", log);
                Assert.Contains("scheduled 20 in 604800 s: Cartas y Preguntas - ¡Vuelve a la arena!", log);
                Assert.DoesNotContain("scheduled 30", log);

                // After the chest is opened and the host restarts, id 30 is scheduled with a delay
                // the pattern does not fix.
                host.Do("seconds 1", "tap OpenChestButton", "frames 2", "click OpenButton", "seconds 6", "click CloseButton");
                log = Log(() =>
                {
                    host.Restart();
                    host.RunUntilOpen("MainScreen");
                });
                Assert.Matches(@"scheduled 30 in \d+ s: Cartas y Preguntas - Ya puedes ganar otro cofre de coronas", log);
                // Regaining focus logs a badge count of 0.
                Assert.Contains("Notifications: badge 0", Log(() => Engine.SendApplicationFocus(true)));
            }
        }

        /// <summary>
        /// What the game writes to its log (the console) while the action runs.
        /// </summary>
        internal static string Log(Action action)
        {
            // The current writer is saved and restored in finally, so an exception from the action
            // does not leave the console captured.
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        private static AudioSource Playing(string clip)
        {
            // Single throws unless exactly one playing source has that clip.
            return Engine.Objects.SelectMany(o => o.GetComponents<AudioSource>())
                .Single(source => source.isPlaying && source.clip.name == clip);
        }
    }
}
