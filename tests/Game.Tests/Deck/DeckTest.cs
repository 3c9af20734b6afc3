/*
 * Drives the whole host against its own server by clicks, checking an upgrade and a deck swap end
 * to end, and that they survive a restart on the same data folder and server. A second case checks
 * that a locked card cannot be picked and that an upgrade the server refuses leaves coins and
 * level unchanged. Each test skips the tutorial, so it starts at the main screen.
 */
using System.Linq;
using Assets.Scripts.Ui.Widgets;
using Host;
using Ui.Screens.StatsScreen;
using Xunit;

namespace Tests.Deck
{
    public class DeckTest
    {
        [Fact]
        public void APlayerUpgradesAUnitAndSwapsItIntoTheDeckTheServerKeeps()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                // The drone has its copies but its upgrade costs 150 coins of the 100 held.
                host.Do("click Campeones", "seconds 1", "click DRN", "frames 1", "click Info", "seconds 1");
                Assert.Contains("(UpgradeButton, off)", host.Screens());

                // GRD has what it needs, so Mejorar raises it to level 2.
                host.Do("click CloseButton", "seconds 1", "click GRD", "frames 1", "click Info", "seconds 1",
                    "click Mejorar", "seconds 1");
                Assert.Contains("CenterLevel: Nivel 2", host.Screens());
                // Usar takes GRD to put into the deck, and the remove button on TRI's card puts it
                // in TRI's place, which is slot position 2 below.
                host.Do("click Aceptar", "seconds 1", "click GRD", "frames 1", "click Usar", "frames 1",
                    "click TRI/ActionRemoveButton", "seconds 1");
                // The 100 coins held less this one upgrade leave 80, so GRD's upgrade cost 20.
                Assert.Contains("SoftCashText: 80", host.Screens());
                // Read from the client's own repository right after the swap, before any restart.
                var deck = ApplicationContext.Get().GetApplicationComponent().GetPlayerUnitCollectionRepository()
                    .GetPlayerUnitCollection().GetDeck();
                Assert.Equal("GRD", deck.GetUnitsSlots().Single(slot => slot.Position == 2).Unit.GetCode());

                // Restart reloads the scene on the same data folder and server, so the deck order
                // with GRD third and the 80 coins must come back from what they kept.
                host.Restart();
                host.RunUntilOpen("MainScreen");
                host.Do("click Campeones", "seconds 1");
                var hand = Commands.FindComponent<HandView>().GetCardViews().Select(card => card.Code);
                Assert.Equal(new[] { "SOL", "ARC", "GRD", "DRN", "ITMA01", "ITMA02", "ITMA03", "ITMA04" }, hand);
                Assert.Contains("SoftCashText: 80", host.Screens());
            }
        }

        [Fact]
        public void ALockedCardCannotBePickedAndARefusedUpgradeChangesNothing()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                // On the locked tab TNK is listed with the title 100+. Clicking it must bring no
                // info button, and it is absent from the collection tab.
                host.Do("click Campeones", "seconds 1", "click LockedTab", "frames 1");
                Assert.Contains("titleText: 100+", host.Screens());
                host.Do("click TNK", "frames 1");
                Assert.DoesNotContain("(InfoButton)", host.Screens());
                host.Do("click CollectionTab", "frames 1");
                Assert.DoesNotContain("<TNK>", host.Screens());

                // A client that still thought it could pay sends the upgrade; the server refuses it.
                host.Do("click DRN", "frames 1", "click Info", "seconds 1");
                // Calling the handler directly sends an upgrade whose button is off, because the
                // 100 coins cannot pay DRN's 150.
                Commands.FindComponent<StatScreen>().OnUpgradeButton();
                host.Do("frames 2");
                // The refusal surfaces as the generic popup, and coins and DRN's level stay at 100
                // and 1.
                Assert.Contains("[GenericPopup]", host.Screens());
                var component = ApplicationContext.Get().GetApplicationComponent();
                Assert.Equal(100, component.GetPlayerRepository().Get().PlayerProfile.Coins);
                Assert.Equal(1, component.GetPlayerUnitCollectionRepository().GetPlayerUnitCollection()
                    .GetUnitCollection().GetUnit("DRN").Level);
            }
        }
    }
}
