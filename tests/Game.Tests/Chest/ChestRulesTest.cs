/*
 * Checks what granting an opened or bought chest does to the stored player, boards and collection,
 * and which widget the crown chest presenter shows. The test class is itself the presenter's view:
 * each view call appends a token to _shown or stores the opened chest. The theory compares those
 * tokens joined by commas. Every test starts from Engine.Reset and a stored player with 100 coins
 * and 3 crowns, and Start builds the settings and both boards, then starts the presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Data;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Widgets;
using Data;
using DeterministicSimulation;
using Domain.Model;
using Domain.Model.Chest;
using Domain.Model.Shop;
using Domain.Service;
using Garvotor.Tutorial;
using UnityEngine;
using Utils.Subscriber;
using Xunit;

namespace Tests.Chest
{
    /// <summary>
    /// What an opened or bought chest grants, and which face the crown chest widget shows: the
    /// test is the widget's view.
    /// </summary>
    public class ChestRulesTest : ICrownChestBoardView
    {
        private readonly PlayerRepository _players = new PlayerRepository();
        private readonly ChestBoardRepository _boards = new ChestBoardRepository(null, null);
        /// <summary>
        /// Tokens of the view calls, in call order.
        /// </summary>
        private readonly List<string> _shown = new List<string>();
        private ChestInfo _opened;

        public ChestRulesTest()
        {
            Engine.Reset();
            _players.Store(new Player(0, null, new PlayerProfile(100, 0, 0, 0), new PlayerCrown(3)));
        }

        [Fact]
        public void AChestGivesItsCoinsSpendsTheCrownsAndKeepsTheServersBoardAndCollectionAndAPurchaseGivesAllItsCoins()
        {
            var collections = new Collections();
            var granter = new DefaultItemGranterService(_players, collections, _boards);
            var board = Board(ChestBoardType.Crown, 10, 0);
            var collection = new PlayerUnitCollection(null, null);

            // A chest with 30 coins: 100 becomes 130, the 3 crowns drop to 0, and the reward's
            // board and collection are stored as the same instances.
            granter.GrantChest(new ChestOpenReward(new ChestReward(new List<UnitReward>(), 30, 4), board, collection));
            Assert.Equal(130, _players.Get().PlayerProfile.Coins);
            Assert.Equal(0, _players.Get().PlayerCrown.QuantityCrowns);
            Assert.Same(board, _boards.GetChestBoard(ChestBoardType.Crown));
            Assert.Same(collection, collections.Stored);

            granter.GrantRewardWhenBuy(new PurchaseResult("PACK", new List<ChestReward>
            {
                new ChestReward(new List<UnitReward>(), 20, 3), new ChestReward(new List<UnitReward>(), 5, 3)
            }, new List<CoinReward> { new CoinReward("COINS", 500) }));
            // Both chest rewards and the coin reward are added: 130 + 20 + 5 + 500 = 655.
            Assert.Equal(655, _players.Get().PlayerProfile.Coins);
        }

        /// <summary>
        /// A crown board still cooling down shows the timer even at 3 crowns. With no cool-down, 2
        /// crowns show progress out of 3, and 3 crowns show the full widget without the new-chest
        /// flag. Three tutorial chests show the full widget with the flag and the tutorial hand,
        /// even at 1 crown.
        /// </summary>
        [Theory]
        [InlineData(3, 30, 0, "timer")]
        [InlineData(2, 0, 0, "crowns 2/3")]
        [InlineData(3, 0, 0, "full False")]
        [InlineData(1, 0, 3, "full True,hand")]
        public void TheWidgetShowsTheTimerWhileLockedThenTheCrownsThenTheFullChest(int crowns, int coolDown,
            int tutorialChests, string shown)
        {
            _players.Get().PlayerCrown.QuantityCrowns = crowns;
            Start(coolDown, tutorialChests);
            Assert.Equal(shown, string.Join(",", _shown));
        }

        [Fact]
        public void WhenTheTimerEndsTheFullWidgetOpensTheBoardsFirstChest()
        {
            var presenter = Start(2, 0);
            // 150 frames of HostRun.FrameSeconds run the engine past the 2-unit cool-down, after
            // which the last widget shown is the full one.
            for (var frame = 0; frame < 150; frame++)
            {
                Engine.RunFrame(HostRun.FrameSeconds);
            }
            Assert.Equal("full False", _shown.Last());
            // Opening through the presenter reaches the view's OnOpenChest with the crown chest
            // and board types.
            presenter.OpenCrownChest();
            Assert.Equal(ChestType.Crown, _opened.ChestType);
            Assert.Equal(ChestBoardType.Crown, _opened.ChestBoardType);
        }

        private CrownChestProgressPresenter Start(int coolDown, int tutorialChests)
        {
            var settings = new SettingsRepository();
            settings.StoreMatchSettings(new MatchSetting(120, default(fint), 2, 3, 2, default(fint), 10, default(fint), 3,
                new TutorialSettings(1, new List<string>()), 5, 10));
            // The crown board has one chest and the given cool-down; the tutorial board has
            // tutorialChests chests and no cool-down.
            _boards.Store(Board(ChestBoardType.Crown, coolDown, 1));
            _boards.Store(Board(ChestBoardType.Tutorial, 0, tutorialChests));
            var presenter = new CrownChestProgressPresenter(_players, settings, _boards,
                new TutorialManager(_boards, _players, null, settings, null));
            // The view is attached before OnViewStart, so the widget shown at start is recorded.
            presenter.AttachView(this);
            presenter.OnViewStart();
            return presenter;
        }

        private static PlayerChestBoard Board(ChestBoardType type, int coolDown, int chests)
        {
            // One READY chest for each ordinal from 0; crown boards get crown chests and any other
            // type gets Tutorial_3. Zero chests give an empty board.
            var slots = Enumerable.Range(0, chests).Select(ordinal => new ChestSlot(
                new Domain.Model.Chest.Chest("READY", type == ChestBoardType.Crown ? ChestType.Crown : ChestType.Tutorial_3), ordinal));
            return new PlayerChestBoard(slots.ToList(), type, 3, coolDown, coolDown);
        }

        IRxHttpResolution BaseViewContract.GetUiResolution()
        {
            return null;
        }

        void ICrownChestBoardView.ShowTimerWidget(int secondsToOpen)
        {
            _shown.Add("timer");
        }

        void ICrownChestBoardView.ShowCrownProgressWidget(int currentCrowns, int maxCrowns)
        {
            _shown.Add("crowns " + currentCrowns + "/" + maxCrowns);
        }

        void ICrownChestBoardView.ShowFullCrownsWidget(bool showNewChestAvailable)
        {
            _shown.Add("full " + showNewChestAvailable);
        }

        void ICrownChestBoardView.ShowTutorialHand()
        {
            _shown.Add("hand");
        }

        void ICrownChestBoardView.OnOpenChest(ChestInfo chestInfo)
        {
            _opened = chestInfo;
        }

        /// <summary>
        /// An in-memory collection repository: it returns the last stored collection, its server
        /// calls throw NotSupportedException, and the deck and unit stores do nothing.
        /// </summary>
        private class Collections : IPlayerUnitCollectionRepository
        {
            public IPlayerUnitCollection Stored;

            public void StorePlayerUnitCollection(IPlayerUnitCollection playerUnitCollection)
            {
                Stored = playerUnitCollection;
            }

            public IPlayerUnitCollection GetPlayerUnitCollection() { return Stored; }
            public IObservable<IPlayerUnitCollection> FetchCollection(User user) { throw new NotSupportedException(); }
            public IObservable<bool> UpdateDeck(User user) { throw new NotSupportedException(); }
            public IObservable<UnitUpgradeResult> UpgradeUnit(User user, string unitCode) { throw new NotSupportedException(); }
            public void StoreDeckUnit(int position, string unitCode) { }
            public void StoreCollectionUnit(IUnit unit) { }
            public void ClearPlayerUnitCollection() { }
        }
    }
}
