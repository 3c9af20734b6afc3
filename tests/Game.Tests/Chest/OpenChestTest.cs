/*
 * Opens the crown chest as a new player who skips the tutorial and starts with 3 crowns, then
 * checks what the main screen and the unit's info show afterwards. Unit copies are read before
 * opening, so the final progress can be compared with the copies the chest added.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Chest
{
    public class OpenChestTest
    {
        [Fact]
        public void APlayerWithFullCrownsOpensTheCrownChestAndKeepsTheCoinsAndCardsShown()
        {
            using (var host = new HostRun(settings =>
            {
                settings.NewPlayersSkipTutorial = true;
                settings.NewPlayersCrowns = 3;
            }))
            {
                host.RunUntilOpen("MainScreen");
                host.RunSeconds(1);
                var collection = ApplicationContext.Get().GetApplicationComponent().GetPlayerUnitCollectionRepository();
                var copies = collection.GetPlayerUnitCollection().GetUnitCollection().PlayerUnitCollection()
                    .ToDictionary(owned => owned.GetCode(), owned => owned.Copies);

                host.Do("tap OpenChestButton", "frames 2");
                Assert.Contains("Title: Cofre de coronas", host.Screens());
                host.Do("click OpenButton", "seconds 6");
                // Each Portrait line followed by a CopiesText line is one reward card; the first
                // is the coin image, whose count is the coins, and the rest hold 4 copies in
                // total.
                var cards = Regex.Matches(host.Screens(), @"Portrait: <(\w+)>\n  CopiesText: (\d+)").Cast<Match>()
                    .Select(card => new { Code = card.Groups[1].Value, Count = int.Parse(card.Groups[2].Value) }).ToList();
                Assert.Equal("CoinsImage", cards[0].Code);
                Assert.Equal(4, cards.Skip(1).Sum(card => card.Count));
                host.Do("click CloseButton", "frames 2");

                var screens = host.Screens();
                // Soft cash becomes 100 plus the chest's coins; the crown chest then shows a
                // timer, its button is off and a tap opens nothing.
                Assert.Contains("SoftCashText: " + (100 + cards[0].Count), screens);
                Assert.Contains("TimerText: 00:00:", screens);
                Assert.Contains("(OpenChestButton, off)", screens);
                host.Do("tap OpenChestButton", "frames 2");
                Assert.False(HostRun.IsOpen("OpenChestScreen"));
                host.Do("seconds 12");
                Assert.Contains("CrownProgressText: 0/3", host.Screens());

                var unit = cards[1];
                host.Do("click Campeones", "seconds 1", "click " + unit.Code, "frames 1", "click Info", "seconds 1");
                // The first unit card's count is added to that unit's copies read before opening.
                Assert.Contains("ProgressText: " + (copies[unit.Code] + unit.Count) + "/", host.Screens());
            }
        }
    }
}
