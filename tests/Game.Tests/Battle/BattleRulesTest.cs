/*
 * Builds battle systems and entities on a fresh Contexts and runs five rules through them: gem
 * loading and clamping, paying for a card from a ready slot, tower damage reaching players and
 * ending the match, the match clock running out, and the periodic AI's play and its gem answer.
 * Each test adds only the systems it needs to the shared BattleSystem and creates players and
 * slots through EntityFactory. It then drives time with Step, which posts a one-second step entity
 * and runs Execute once.
 */
using System.Collections.Generic;
using Assets.Scripts.Data.Mapper;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Extensions;
using Assets.Scripts.Game.Attack;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.Gem;
using Assets.Scripts.Game.Simulation;
using Assets.Scripts.Game.Time;
using Data.Model.Responses;
using DeterministicSimulation;
using Domain.Model;
using Game;
using Game.Ai;
using Game.MatchTermination;
using Game.TryPlayCard;
using Model;
using Xunit;

namespace Tests.Battle
{
    /// <summary>
    /// The battle's rules through the project's own systems on a real Contexts.
    /// </summary>
    public class BattleRulesTest
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test case, so every test starts with
        /// empty contexts and an empty system list.
        /// </summary>
        private readonly Contexts _contexts = new Contexts();
        private readonly EntityFactory _factory;
        private readonly BattleSystem _systems;

        public BattleRulesTest()
        {
            _factory = new EntityFactory(_contexts);
            _systems = new BattleSystem(_contexts);
        }

        [Fact]
        public void GemsLoadWithTheStepsAndEveryChangeStaysBetweenZeroAndTheMaximum()
        {
            _systems.Add(new GemLoadSystem(_contexts, 10, fint.two)).Add(new GemChangeSystem(_contexts, 10));
            var me = _factory.CreatePlayer(false, 9, 100, "me", null);
            var bot = _factory.CreatePlayer(true, 9, 100, "bot", null);

            // From 9 gems, one one-second step gives 9.5; two more steps would give 10.5, which
            // the next assert expects to be held at the maximum of 10.
            Step();
            Assert.Equal(fint.CreateFromFraction(19, 2), me.playerGem.Value);
            Step();
            Step();
            Assert.Equal(fint.CreateFromInt(10), me.playerGem.Value);

            // Spending 20 of my 10 gems ends at zero, not at -10, and earning 3 on the bot's full
            // 10 leaves 10; as the asserts show, the bool picks the side: false for me, true for
            // the bot. This pass creates no step.
            _factory.ConsumeGems(20, false);
            _factory.EarnGems(3, true);
            _systems.Execute();
            Assert.Equal(fint.zero, me.playerGem.Value);
            Assert.Equal(fint.CreateFromInt(10), bot.playerGem.Value);
        }

        [Fact]
        public void ACardIsPlayedOnlyWhenItsSideCanPayForItAndItsSlotIsReady()
        {
            _systems.Add(new TryPlayCardSystem(_contexts, _factory));
            var deck = new CircularUnitProviderStrategy(new List<IUnit>());
            deck.Add(Card("ARC", 3));
            var me = _factory.CreatePlayer(false, 3, 100, "me", deck);
            // The bot's 10 gems must not pay for my cards: only my 3 gems count in the plays
            // below.
            _factory.CreatePlayer(true, 10, 100, "bot", null);
            // Slot 0 holds a card that costs more than my 3 gems, slot 1 still has one unit of
            // cool-down left, and slot 2 is ready and affordable.
            _factory.CreateSlot(0, Card("TRI", 4), false, fint.two, fint.zero);
            _factory.CreateSlot(1, Card("SOL", 3), false, fint.two, fint.one);
            var ready = _factory.CreateSlot(2, Card("SOL", 3), false, fint.two, fint.zero);

            var tooDear = _factory.TryPlayCard("TRI", 4, 0, 0, fint.zero, false, "me");
            var coolingDown = _factory.TryPlayCard("SOL", 3, 1, 0, fint.zero, false, "me");
            _systems.Execute();
            // A refused play leaves my gems untouched and creates no simulation action.
            Assert.False(tooDear.tryPlayCard.Success || coolingDown.tryPlayCard.Success);
            Assert.Equal(fint.CreateFromInt(3), me.playerGem.Value);
            Assert.Empty(_contexts.game.GetGroup(GameMatcher.SimulationAction).GetEntities());

            var played = _factory.TryPlayCard("SOL", 3, 2, 1, fint.zero, false, "me");
            _systems.Execute();
            Assert.True(played.tryPlayCard.Success);
            // Playing the 3-gem card from 3 gems leaves 0, restarts the slot's cool-down at its 2,
            // and refills the slot with the deck's next card, ARC.
            Assert.Equal(fint.zero, me.playerGem.Value);
            Assert.Equal(fint.two, ready.slotCoolDown.CurrentCoolDown);
            Assert.Equal("ARC", ready.slot.Unit.GetCode());
            var action = (PlayCardAction)Assert.Single(_contexts.game.GetGroup(GameMatcher.SimulationAction)
                .GetEntities()).simulationAction.action;
            // The action carries the played card's code, the lane given to TryPlayCard (1) and my
            // side.
            Assert.Equal("SOL 1 False", action.UnitName + " " + action.Lane + " " + action.IsEnemy);
        }

        [Theory]
        [InlineData(true, false, MatchResult.Win)]
        [InlineData(false, true, MatchResult.Lose)]
        [InlineData(true, true, MatchResult.Draw)]
        public void DamageToATowerReachesItsPlayerAndADeadPlayerEndsTheMatch(bool botDies, bool iDie, MatchResult result)
        {
            _systems.Add(new DamageSystem(_contexts)).Add(new MatchTerminationSystems(_contexts));
            // This remaining time of 42 is what matchEnded is expected to record when the match
            // ends.
            _contexts.game.SetRemainingTime(42, fint.CreateFromInt(42));
            var me = _factory.CreatePlayer(false, 5, 100, "me", null);
            var bot = _factory.CreatePlayer(true, 5, 100, "bot", null);
            var myTower = _contexts.game.CreateBuilding(fint.zero, false, 0);
            var botTower = _contexts.game.CreateBuilding(fint.CreateFromInt(1000), true, 0);

            // 60 damage to the bot's tower takes the bot player from 100 to 40 and leaves me and
            // the match as they were.
            _contexts.game.CreateEntity().AddDamage(60, botTower, AttackType.Slash);
            _systems.Execute();
            Assert.Equal(40, bot.health.Value);
            Assert.Equal(100, me.health.Value);
            Assert.False(_contexts.game.hasMatchEnded);

            // A zero-damage entity is still posted for the side that survives. A further 60 on the
            // bot's 40 leaves 0, not -20, and 100 on mine leaves 0; if both reach 0 the result is
            // a draw.
            _contexts.game.CreateEntity().AddDamage(botDies ? 60 : 0, botTower, AttackType.Slash);
            _contexts.game.CreateEntity().AddDamage(iDie ? 100 : 0, myTower, AttackType.Slash);
            _systems.Execute();
            Assert.Equal(botDies ? 0 : 40, bot.health.Value);
            Assert.Equal(result, _contexts.game.matchEnded.MatchResult);
            Assert.Equal(42, _contexts.game.matchEnded.RemainingMatchTime);
        }

        [Fact]
        public void TheClockRunsOutIntoADrawAndThenStops()
        {
            _systems.Add(new MatchTimeSystem(_contexts, 2)).Add(new MatchTerminationSystems(_contexts));
            // The clock system gets 2 seconds and is initialized before the first step.
            _systems.Initialize();

            Step();
            Assert.False(_contexts.game.hasMatchEnded);
            Step();
            // Three one-second steps against 2 seconds: the remaining time is expected at 0, not
            // -1, and the draw records 0 seconds left.
            Step();
            Assert.Equal(0, _contexts.game.remainingTime.RemainingSeconds);
            Assert.Equal(MatchResult.Draw, _contexts.game.matchEnded.MatchResult);
            Assert.Equal(0, _contexts.game.matchEnded.RemainingMatchTime);
        }

        [Fact]
        public void ThePeriodicAiPlaysOneOfItsOwnReadyCardsItCanPayForAndAnswersForGems()
        {
            _systems.Add(new AiAnswerSystem(_contexts, _factory, fint.one, fint.two, 2));
            // The two lanes, 0 and 1, bound the lane the AI may pick.
            _contexts.game.SetLanes(new Dictionary<int, GameEntity> { { 0, null }, { 1, null } });
            var bot = _factory.CreatePlayer(true, 3, 100, "BOT", null);
            // The bot has 3 gems: slot 0 costs 4, slot 1 is still cooling down and slot 2 is mine,
            // so nothing can be played yet.
            _factory.CreateSlot(0, Card("TRI", 4), true, fint.two, fint.zero);
            _factory.CreateSlot(1, Card("SOL", 3), true, fint.two, fint.one);
            _factory.CreateSlot(2, Card("GRD", 3), false, fint.two, fint.zero);
            var ai = new PeriodicAiStrategy(_contexts.game, new LaneChoosingStrategy(), 2, 5, _factory, fint.CreateFromInt(1000));
            var plays = _contexts.game.GetGroup(GameMatcher.TryPlayCard);

            ai.Update(fint.CreateFromInt(5), bot);
            Assert.Empty(plays.GetEntities());
            // Once added, this ready bot slot with a 3-gem card is the only valid choice.
            _factory.CreateSlot(3, Card("ARC", 3), true, fint.two, fint.zero);
            ai.Update(fint.CreateFromInt(5), bot);
            var play = Assert.Single(plays.GetEntities()).tryPlayCard;
            Assert.Equal("ARC True BOT", play.CardCode + " " + play.IsEnemy + " " + play.UserId);
            Assert.InRange(play.LaneNumber, 0, 1);

            // Two steps bring no gem answer; the third brings exactly one, worth 2 gems to the
            // enemy side.
            Step();
            Step();
            Assert.Empty(_contexts.game.GetGroup(GameMatcher.GemChange).GetEntities());
            Step();
            var answer = Assert.Single(_contexts.game.GetGroup(GameMatcher.GemChange).GetEntities());
            Assert.True(answer.isEnemy && answer.gemChange.Value == 2);
        }

        /// <summary>
        /// A one-second step of the simulation.
        /// </summary>
        private void Step()
        {
            _contexts.game.CreateStep(fint.one);
            _systems.Execute();
        }

        private static IUnit Card(string code, int cost)
        {
            // The only feature is COST, so the card's cost passes through the same mapper that
            // reads server definitions.
            var definition = new UnitDefinitionMapper().Map(new UnitDefinitionResponse
            {
                code = code,
                rarity = "normal",
                features = new[] { new UnitFeatureResponse { name = "COST", value = cost.ToString() } }
            });
            return new Unit(definition, 1, 0, null, new UnitStatMultiplier(1, 1));
        }
    }
}
