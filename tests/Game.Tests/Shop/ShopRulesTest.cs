/*
 * Checks two shop rules against a running game host with the tutorial skipped. A coin-priced item
 * can be bought only while the profile's coins reach its cost. A purchase that the store declines
 * calls the failure callback and grants nothing. Both tests use the services and profile that the
 * application component itself builds.
 */
using Ui.Screens.Shop;
using UniRx;
using Xunit;

namespace Tests.Shop
{
    public class ShopRulesTest
    {
        [Fact]
        public void CoinsMustReachTheCostWhileAStoreProductAsksForNone()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                host.Do("click Tienda", "seconds 1");
                var component = ApplicationContext.Get().GetApplicationComponent();
                var presenter = new ShopPresenter(component.GetShopService(), component.GetChestService(),
                    component.GetLocalizationManager(), component.GetPlayerRepository(), component.GetArenaRepository());
                var profile = component.GetPlayerRepository().Get().PlayerProfile;

                // A new player starts with 100 coins, so taking 50 leaves exactly 50, which the
                // chest accepts. Taking one more leaves 49, which it refuses, while the coin pack
                // stays buyable because it asks for no coins.
                profile.SubtractCoins(50);
                Assert.True(presenter.CanBuy("small_chest"));
                profile.SubtractCoins(1);
                Assert.False(presenter.CanBuy("small_chest"));
                Assert.True(presenter.CanBuy("coins_pack_small"));
            }
        }

        [Fact]
        public void EveryDeclinedStorePurchaseHandsBackTheButtonsAndGrantsNothing()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                host.RunUntilOpen("MainScreen");
                var component = ApplicationContext.Get().GetApplicationComponent();
                var shopService = component.GetShopService();
                var failures = 0;
                var granted = 0;
                // The failure callback counts declines and the subscriber counts grants; the using
                // block disposes the subscription before the totals are checked.
                using (shopService.GetPurchaseObservable(() => failures++).Subscribe(result => granted++))
                {
                    shopService.BuyWithMoney("coins_pack_small");
                    // Each call gets 0.2 s of host time so its decline is counted before the next
                    // purchase starts.
                    host.RunSeconds(0.2f);
                    shopService.BuyWithMoney("coins_pack_small");
                    host.RunSeconds(0.2f);
                }

                Assert.Equal(2, failures);
                Assert.Equal(0, granted);
                // The balance is still the starting 100, so neither declined purchase added coins.
                Assert.Equal(100, component.GetPlayerRepository().Get().PlayerProfile.Coins);
            }
        }
    }
}
