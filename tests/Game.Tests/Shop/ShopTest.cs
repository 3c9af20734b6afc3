using System.Linq;
using Assets.Scripts.Ui.Components.PopUp;
using Host;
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
                var shop = host.Screens();
                Assert.Contains("Cost: 50", shop);
                Assert.Contains("Cost: 90", shop);
                Assert.Contains("Cost: 0.99 USD", shop);
                // The store does not list the starter offer, so no offer card is made.
                Assert.DoesNotContain(Engine.Objects, o => o.name == "DoubleItemDefault(Clone)");

                host.Do("click 0.99 USD", "frames 1", "click ShopCoinsPopup/BuyButton");
                var coinsPopup = Commands.FindComponent<ShopCoinsPopupView>();
                Assert.NotEqual(Color.white, coinsPopup.Cost.color);
                host.Do("frames 3");
                Assert.Equal(Color.white, coinsPopup.Cost.color);
                Assert.Equal(100, player.Get().PlayerProfile.Coins);

                host.Do("click ShopCoinsPopup/CloseButton", "click 50", "frames 1", "click ShopItemPoPup/BuyButton",
                    "frames 2");
                Assert.True(HostRun.IsOpen("OpenChestScreen"));
                host.Do("click OpenButton", "seconds 8", "click CloseButton", "seconds 1");
                var coins = player.Get().PlayerProfile.Coins;
                Assert.InRange(coins, 60, 70);
                Assert.Contains("SoftCashText: " + coins, host.Screens());

                host.Do("click Tienda", "seconds 1", "click 90", "frames 1", "click ShopItemPoPup/BuyButton", "frames 2");
                Assert.Contains("Text: No tienes monedas suficientes", host.Screens());
                Assert.Equal(coins, player.Get().PlayerProfile.Coins);
            }
        }
    }
}
