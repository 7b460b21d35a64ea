/*
 * End-to-end check of the trial. Buying needs a signed-in gamer, and the marketplace then reports
 * nothing bought. Once the trial time is used up, the upsell screen replaces the menu, and
 * cancelling the exit box leaves the upsell in place.
 */
using Xunit;

namespace Sudoku.Tests
{
    public class TrialJobTests
    {
        [Fact]
        public void NothingIsBoughtAndTheUpsellOpensWhenTheTrialRunsOut()
        {
            using (GameProcess game = new GameProcess())
            {
                game.Send("wait 1500");
                // 1500 ms into the trial, the countdown shows 298 seconds.
                Assert.Contains(game.Screen(), l => l.EndsWith("\"TRIAL TIME REMAINING: 298 SECONDS!\""));
                game.Send("Up", "A");
                // With no gamer signed in, buying ends in a box with a single button.
                Assert.Equal("messagebox \"Ooops!\" \"You must be signed in to a gamer profile to buy the full game.\" buttons: 0=Return to menu focus 0", game.Next("messagebox "));
                // A dismisses the box, a gamer signs in, and A tries the purchase again.
                game.Send("A", "signin Alice", "A");
                Assert.Equal("marketplace Alice: nothing bought", game.Next("marketplace "));
                game.Send("wait 100");
                var menu = game.Screen();
                Assert.Equal(8, menu.FindAll(l => l.StartsWith("draw Menus/English/MainMenuItems ")).Count);
                Assert.Contains(menu, l => l.Contains("\"TRIAL TIME REMAINING: "));

                // A 300000 ms wait uses up the rest of the trial.
                game.Send("wait 300000");
                var upsell = game.Screen();
                Assert.Contains(upsell, l => l.StartsWith("draw Menus/English/UpSell "));
                Assert.DoesNotContain(upsell, l => l.Contains("\"TRIAL TIME REMAINING: "));
                game.Send("A");
                Assert.Equal("marketplace Alice: nothing bought", game.Next("marketplace "));
                game.Send("B");
                // B on the upsell asks whether to exit, and B again cancels. The answer is null
                // and the upsell stays.
                Assert.Contains("\"Would you like to exit the game?\"", game.Next("messagebox "));
                game.Send("B", "wait 100");
                Assert.Equal("messagebox answer null", game.Next("messagebox "));
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/English/UpSell "));
            }
        }
    }
}
