/*
 * Drives the shop through its screens from a fresh profile with the tutorial skipped. The offer
 * card and the coins popup are both tapped, and the store declines each time. A 50-coin chest is
 * then bought and opened, and the 90-coin item is refused for lack of coins. Coins are read from
 * the player repository after each step to show that only the chest changes them.
 */
using System.Linq;
using Assets.Scripts.Ui.Components.PopUp;
using Host;
using UniRx;
using Ui.Widgets.Shop;
using UnityEngine;
using Xunit;

namespace Tests.Shop
{
    public class ShopTest
    {
        [Fact]
        public void APlayerBuysAChestIsRefusedWhatTheyCannotPayAndTheStoreDeclinesToPay()
        {
            using (var host = new HostRun(settings => settings.NewPlayersSkipTutorial = true))
            {
                var player = ApplicationContext.Get().GetApplicationComponent().GetPlayerRepository();
                host.RunUntilOpen("MainScreen");
                host.Do("click Tienda", "seconds 1");
                // The shop lists the two coin prices and the store price of the coin pack.
                var shop = host.Screens();
                Assert.Contains("Cost: 50", shop);
                Assert.Contains("Cost: 90", shop);
                Assert.Contains("Cost: 0.99 USD", shop);
                // The offer card shows its two items at the store's price; a tap buys it at once,
                // and the store declines: nothing is granted.
                Assert.Contains("LeftName: Cofre pequeño", shop);
                Assert.Contains("RightAmount: 1000", shop);
                Assert.Equal("0.99 USD", Commands.FindComponent<ShopDoubleItemView>().Cost.text);
                // Only error notifications are counted, so a decline adds one and a grant adds
                // nothing.
                var declined = 0;
                ApplicationContext.Get().GetApplicationComponent().GetIapService().PurchaseObservable
                    .Subscribe(notification => declined += notification.Kind == NotificationKind.OnError ? 1 : 0);
                host.Do("click DoubleItemDefault/BuyButton", "frames 3");
                Assert.Equal(1, declined);
                Assert.Equal(100, player.Get().PlayerProfile.Coins);
                Assert.False(HostRun.IsOpen("OpenChestScreen"));

                // Tapping the store price opens the coins popup, and its buy button starts a store
                // purchase.
                host.Do("click 0.99 USD", "frames 1", "click ShopCoinsPopup/BuyButton");
                var coinsPopup = Commands.FindComponent<ShopCoinsPopupView>();
                // The cost text changes colour right after the tap and returns to white within
                // three frames, once the decline has come back without granting coins.
                Assert.NotEqual(Color.white, coinsPopup.Cost.color);
                host.Do("frames 3");
                Assert.Equal(Color.white, coinsPopup.Cost.color);
                Assert.Equal(100, player.Get().PlayerProfile.Coins);

                host.Do("click ShopCoinsPopup/CloseButton", "click 50", "frames 1", "click ShopItemPoPup/BuyButton",
                    "frames 2");
                Assert.True(HostRun.IsOpen("OpenChestScreen"));
                host.Do("click OpenButton", "seconds 8", "click CloseButton", "seconds 1");
                // 100 minus the 50-coin price leaves 50, so a balance between 60 and 70 means the
                // opened chest added 10 to 20 coins; the top bar must show the same figure.
                var coins = player.Get().PlayerProfile.Coins;
                Assert.InRange(coins, 60, 70);
                Assert.Contains("SoftCashText: " + coins, host.Screens());

                // The 90-coin item costs more than the 60 to 70 coins left.
                host.Do("click Tienda", "seconds 1", "click 90", "frames 1", "click ShopItemPoPup/BuyButton", "frames 2");
                Assert.Contains("Text: No tienes monedas suficientes", host.Screens());
                // The not-enough-coins message is gone after six seconds, and the refused purchase
                // leaves the balance as it was.
                host.Do("seconds 6");
                Assert.DoesNotContain("No tienes monedas suficientes", host.Screens());
                Assert.Equal(coins, player.Get().PlayerProfile.Coins);
            }
        }
    }
}
