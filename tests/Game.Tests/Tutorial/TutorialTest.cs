/*
 * Plays a new player's whole tutorial on a running host, from the first scripted battle's hints
 * through the profile form and the three tutorial chests. Game groups are watched to count
 * simulation steps and record enemy spawns. Win drives each battle to a victory and is reused for
 * the later tutorial matches. The test ends by checking that the shop opens only after the
 * tutorial is finished.
 */
using System.Collections.Generic;
using Tests.Preferences;
using Xunit;

namespace Tests.Tutorial
{
    public class TutorialTest
    {
        [Fact]
        public void ANewPlayerPlaysTheTutorialMatchesOpensTheTutorialChestsAndThenTheShop()
        {
            // No settings are passed, so the new player is not allowed to skip the tutorial and
            // starts in a battle.
            using (var host = new HostRun())
            {
                host.RunUntilOpen("BattleScreen");
                Assert.False(HostRun.IsOpen("MainScreen") || HostRun.IsOpen("VersusScreen"));
                var game = Contexts.sharedInstance.game;
                var enemy = new List<string>();
                var ticks = 0;
                // Each Step entity added counts as one simulation tick, which later shows whether
                // the battle is paused.
                game.GetGroup(GameMatcher.Step).OnEntityAdded += (group, entity, index, component) => ticks++;
                // Enemy spawns are recorded as "code lane" so the scripted AI's first unit can be
                // checked.
                game.GetGroup(GameMatcher.SpawnUnit).OnEntityAdded += (group, entity, index, component) =>
                {
                    if (entity.spawnUnit.Enemy) enemy.Add(entity.spawnUnit.Unit.GetCode() + " " + entity.spawnUnit.Lane);
                };
                host.Do("frames 2");
                Assert.Contains("Body: ¡Bienvenido a la arena!", host.Screens());
                host.Do("tap BattleScreen", "frames 2");
                Assert.Contains("Body: Destruye la cúpula", host.Screens());
                host.Do("tap BattleScreen", "frames 2", "tap BattleScreen", "seconds 2");
                Assert.Contains("Body: Arrastra una carta", host.Screens());

                // The drag step waits for a card; the cost step ends after 10 s; the question step
                // holds the battle until an answer.
                for (var slot = 0; slot < 4 && host.Screens().Contains("Arrastra"); slot++)
                {
                    // Each hand slot is dragged to lane 2 in turn, at most four times, until the
                    // drag hint is gone.
                    host.Do("drag " + slot + " 2", "frames 2");
                }
                Assert.Contains("Body: Cada carta cuesta gemas.", host.Screens());
                // Eleven seconds outlasts the ten-second cost hint so the question hint appears.
                host.Do("seconds 11");
                Assert.Contains("Body: Responde bien", host.Screens());
                host.Do("seconds 1");
                var stopped = ticks;
                host.Do("seconds 2");
                // The tick count does not move during two seconds, so the battle is held while the
                // question waits.
                Assert.Equal(stopped, ticks);
                host.Do("click Answer1", "frames 2");
                Assert.DoesNotContain("Body:", host.Screens());
                Assert.Contains("SOL 0", enemy);

                // The log captured while winning must show the tutorial progress PUT answered with
                // 200.
                var log = PreferencesTest.Log(() => Win(host));
                Assert.Matches(@"PUT /api/players/\w+/tutorials -> 200", log);
                Assert.Contains("Body: ¡Tu primera corona!", host.Screens());
                // The profile form is filled in: name, an age picked by wheel position, and
                // gender.
                host.Do("click DoneButton", "frames 2", "type NameUserText Ana", "scroll AgeWheel 0.305",
                    "click GenderFemaleButton", "click ConfirmButton", "frames 3");
                var screens = host.Screens();
                Assert.Contains("TutorialSteps: 1/3", screens);
                Assert.Contains("Body: Abre tu nuevo cofre.", screens);
                // During the tutorial the battle button is hidden, the tutorial battle waits for
                // the chest, and the shop is locked.
                Assert.DoesNotContain("BattleButton", screens);
                host.Do("click TutorialBattle", "frames 2");
                Assert.Contains("Text: Abre tu cofre para seguir jugando", host.Screens());
                host.Do("click Tienda", "frames 2");
                Assert.Contains("Text: La tienda se abre al terminar el tutorial", host.Screens());
                Assert.True(HostRun.IsOpen("MainScreen"));

                // Each pass opens one chest. The first two passes then win another tutorial
                // battle, moving the counter from 1/3 to 2/3 and then to 3/3. The third pass stops
                // after its chest, so three chests are opened and two more battles are won.
                for (var step = 1; ; step++)
                {
                    host.Do("tap OpenChestButton", "frames 2", "click OpenButton", "seconds 8", "click CloseButton", "frames 2");
                    if (step == 3) break;
                    Assert.Contains("TutorialSteps: " + step + "/3", host.Screens());
                    host.Do("click TutorialBattle");
                    host.RunUntilOpen("BattleScreen");
                    Win(host);
                    host.Do("click DoneButton", "frames 2");
                    Assert.Contains("TutorialSteps: " + (step + 1) + "/3", host.Screens());
                }
                Assert.Contains("TutorialStepsText: 3/3", host.Screens());
                host.Do("click TutorialEndPopup/CloseButton", "click Tienda", "frames 2");
                // Once the end popup is closed, the shop tab opens the shop screen instead of the
                // locked message.
                Assert.True(HostRun.IsOpen("ShopScreen2"));
            }
        }

        /// <summary>
        /// Plays the hand's cards in turn on lane 2, which the scripted AI leaves open, and answers
        /// until the match ends in a win, then waits for the match over screen.
        /// </summary>
        private static void Win(HostRun host)
        {
            var game = Contexts.sharedInstance.game;
            // Each pass drags hand slot i mod 4 to lane 2, picks answer i mod 3 and runs half a
            // second. The 240-pass cap allows about 120 s of game time before the test fails.
            for (var i = 0; !game.hasMatchEnded; i++)
            {
                Assert.True(i < 240, "the match did not end");
                host.Do("drag " + i % 4 + " 2", "click Answer" + i % 3, "seconds 0.5");
            }
            // The loop stops on any match end, so the result is checked to be a win.
            Assert.Equal(Assets.Scripts.Domain.Model.MatchResult.Win, game.matchEnded.MatchResult);
            host.RunUntilOpen("MatchOverScreen");
            host.Do("frames 2");
        }
    }
}
