using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Data;
using Assets.Scripts.Domain.Model;
using Data;
using DeterministicSimulation;
using Domain.Model;
using Domain.Model.Chest;
using Garvotor.Tutorial;
using Xunit;

namespace Tests.Tutorial
{
    public class TutorialRulesTest
    {
        /// <summary>
        /// Where a player on a board of three tutorial chests is, as the screens ask: the step, the
        /// first tutorial battle, play allowed, the chest and first victory hints, the profile form,
        /// the end of the tutorial with its message, and the AI of the next match (the last one past the list).
        /// </summary>
        [Theory]
        [InlineData(3, 0, null, "0 True True False False False False False TUT1")]
        [InlineData(3, 1, null, "1 False False True True True False False TUT2")]
        [InlineData(2, 0, "Ana", "1 False True False False False False False TUT2")]
        [InlineData(1, 1, "Ana", "3 False False False False False False False TUT2")]
        [InlineData(0, 0, "Ana", "3 False True False False False True True TUT2")]
        public void TheTutorialBoardAndCrownsTellTheStepAndWhatTheScreensShow(int chests, int crowns, string username,
            string expected)
        {
            var players = new PlayerRepository();
            players.Store(new Player(0, null, new PlayerProfile(100, 0, 0, 0), new PlayerCrown(crowns)));
            var boards = new ChestBoardRepository(null, null);
            boards.Store(new PlayerChestBoard(Enumerable.Range(0, chests).Select(ordinal =>
                new ChestSlot(new Domain.Model.Chest.Chest("READY", ChestType.Tutorial_3), ordinal)).ToList(), ChestBoardType.Tutorial, 3, 0, 0));
            var settings = new SettingsRepository();
            settings.StoreMatchSettings(new MatchSetting(120, default(fint), 2, 3, 2, default(fint), 10, default(fint), 3,
                new TutorialSettings(1, new List<string> { "TUT1", "TUT2" }), 5, 10));
            var users = new UserRepository(null, null);
            users.store(new User("1", username, "token", "session"));
            var tutorial = new TutorialManager(boards, players, null, settings, users);

            Assert.Equal(expected, string.Join(" ", tutorial.GetTutorialStep(), tutorial.IsInFirstTutorialStep(),
                tutorial.CanPlay(), tutorial.ShowNewChestHint(), tutorial.ShouldShowFirstVictoryHint(),
                tutorial.ShowPolicyAndServiceScreen(), tutorial.HasFinishedTutorial(),
                tutorial.ShouldShowTutorialFinishedMessage(),
                tutorial.GetCurrentAiPlayerCode()));
        }
    }
}
