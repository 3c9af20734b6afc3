/*
 * Plays a whole training match through the running host: from the main screen into a battle
 * against the AI, through card plays and quiz answers, to the match-over screen and back. Spawns
 * are recorded from the SpawnUnit group as "me" or "bot", the unit code and the lane. Later
 * asserts use them to check which side spawned what, and where.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Xunit;

namespace Tests.Battle
{
    public class TrainingMatchTest
    {
        [Fact]
        public void ATrainingMatchAgainstTheAiRunsFromTheArenaToTheMatchOverScreenAndBack()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                host.Do("frames 2", "click TrainingButton");
                host.RunUntilOpen("BattleScreen");
                var game = Contexts.sharedInstance.game;
                var spawns = new List<string>();
                game.GetGroup(GameMatcher.SpawnUnit).OnEntityAdded += (group, entity, index, component) =>
                    spawns.Add((entity.spawnUnit.Enemy ? "bot " : "me ") + entity.spawnUnit.Unit.GetCode() + " " +
                               entity.spawnUnit.Lane);

                // Gems fill up to the maximum of 10; a unit card is dragged onto lane 0. An opening
                // hand of the four items leaves the four units queued: one item played draws a unit.
                host.Do("seconds 12");
                // If every one of my slots holds an ITMA item, slot 0 is dragged onto lane 1 and
                // twelve more seconds pass, so a unit can be drawn.
                if (game.GetGroup(GameMatcher.Slot).GetEntities()
                    .All(entity => entity.isEnemy || entity.slot.Unit.GetCode().StartsWith("ITMA")))
                {
                    host.Do("drag 0 1", "seconds 12");
                }
                Assert.Contains("GemText: 10", host.Screens());
                // The first of my slots that holds no item is the unit played on lane 0; its
                // position and cost drive the later asserts.
                var slot = game.GetGroup(GameMatcher.Slot).GetEntities()
                    .First(entity => !entity.isEnemy && !entity.slot.Unit.GetCode().StartsWith("ITMA")).slot;
                int position = slot.Position, cost = slot.Unit.GetStats().Cost;
                var code = slot.Unit.GetCode();
                host.Do("drag " + position + " 0", "frames 3");
                Assert.Contains("GemText: " + (10 - cost), host.Screens());

                // A right answer earns 2 gems, a wrong one nothing.
                host.Do("click París", "frames 3");
                // With a cost of 3, for example: 10 - 3 = 7 after the play, then 9 after the right
                // answer, which is 12 - cost.
                Assert.Contains("GemText: " + (12 - cost), host.Screens());
                Assert.Contains("QuestionResultText: ¡Correcto!", host.Screens());
                host.Do("seconds 6", "click Cinco", "frames 3");
                Assert.Contains("QuestionResultText: Incorrecto", host.Screens());
                // (position + 1) % 4 plays the next slot, wrapping from 3 to 0, onto lane 2.
                host.Do("drag " + (position + 1) % 4 + " 2", "seconds 1");

                // Runs until the match has ended, with 130 as the limit and the label naming what
                // was awaited.
                host.RunUntil(() => game.hasMatchEnded, 130, "the end of the match");
                var result = game.matchEnded.MatchResult;
                Assert.Contains(game.GetGroup(GameMatcher.Player).GetEntities(), p => p.health.Value < p.health.MaxHealth);
                Assert.Contains("me " + code + " 0", spawns);
                Assert.Contains(spawns, spawn => spawn.StartsWith("me ") && spawn.EndsWith(" 2"));
                Assert.Contains(spawns, spawn => spawn.StartsWith("bot ") && !spawn.Contains("ITMA"));

                // The battle screen closes with its tutorial overlay, which never started, and logs nothing.
                var console = Console.Out;
                var log = new StringWriter();
                Console.SetOut(log);
                host.RunUntilOpen("MatchOverScreen");
                host.Do("frames 2");
                Console.SetOut(console);
                Assert.DoesNotContain("[Exception]", log.ToString());
                // The expected title follows the match result; any result other than a win or a
                // loss takes the draw title.
                var title = result == MatchResult.Win ? "¡Victoria!" : result == MatchResult.Lose ? "Derrota" : "Empate";
                Assert.Contains("ResultTitle: " + title, host.Screens());
                host.Do("click DoneButton", "frames 2");
                Assert.True(HostRun.IsOpen("MainScreen") && !HostRun.IsOpen("MatchOverScreen"));
            }
        }
    }
}
