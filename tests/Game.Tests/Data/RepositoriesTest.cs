/*
 * Checks the repositories filled from the server once the game has started, and ArenaRepository's
 * arena rules on hand-made arenas.
 */
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Domain.Model;
using Domain.Model.Ai;
using Domain.Model.Chest;
using Xunit;

namespace Tests.Data
{
    public class RepositoriesTest
    {
        [Fact]
        public void TheStartFillsTheAiPlayerChestAndBoardRepositoriesFromTheServer()
        {
            using (var host = new HostRun())
            {
                host.RunUntilOpen("BattleScreen");
                var component = ApplicationContext.Get().GetApplicationComponent();

                // Each AI code maps to its player type, and an unknown code throws
                // KeyNotFoundException.
                Assert.IsType<ScriptedAiPlayer>(component.GetAiPlayerRepository().Get("TUT1"));
                Assert.IsType<PeriodicAiPlayer>(component.GetAiPlayerRepository().Get("BOT1"));
                Assert.Throws<KeyNotFoundException>(() => component.GetAiPlayerRepository().Get("NOBODY"));
                Assert.Equal(7, component.GetChestDefinitionRepository().GetChestDefinitions().Count);
                Assert.Equal(3, component.GetChestBoardRepository().GetChestBoard(ChestBoardType.Tutorial).Slots.Count);
                Assert.True(component.GetChestBoardRepository().GetChestBoard(ChestBoardType.Crown).IsEmpty());
            }
        }

        [Fact]
        public void TheCurrentArenaIsTheHighestTheRatingReachesAndLocksTheUnitsOfLaterOnes()
        {
            var soldier = new UnitDefinition("Soldado", "SOL", 1, null, RarityType.Normal);
            var tank = new UnitDefinition("Tanque", "TNK", 2, null, RarityType.Rare);
            var repository = new ArenaRepository();
            // The arenas are stored out of order: arena 2 needs a rating of 100, arena 1 needs 0.
            repository.Store(new List<Arena>
            {
                new Arena(2, "ARENA2", 100, new List<UnitDefinition> { tank }),
                new Arena(1, "ARENA1", 0, new List<UnitDefinition> { soldier })
            });

            // 99 is below 100, so arena 1 is current, and arena 2 is reached at 100; the tank from
            // arena 2 is locked at 99 and free at 100.
            Assert.Equal(1, repository.GetCurrentArena(99).Ordinal);
            Assert.Equal(2, repository.GetCurrentArena(100).Ordinal);
            Assert.Equal(new[] { 1, 2 }, repository.GetAllOrderByElo().ConvertAll(arena => arena.Ordinal));
            Assert.True(repository.IsUnitLocked(99, tank));
            Assert.False(repository.IsUnitLocked(100, tank));
            Assert.False(repository.IsUnitLocked(0, soldier));
        }
    }
}
