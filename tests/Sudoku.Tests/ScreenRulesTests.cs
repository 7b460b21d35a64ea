/*
 * Unit checks of ScreenManager's rules for changing screens and for the trial upsell. They run on
 * an XNA Game built the way the game builds one, and are stepped by calling Update with
 * GameManager.gameTime. A screen request is refused while another change is in progress. The forty
 * updates in each test let a change finish, as the accepted request that follows shows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Sudoku.Managers;
using Xunit;

namespace Sudoku.Tests
{
    [Collection("Game state")]
    public class ScreenRulesTests
    {
        readonly ScreenManager screens;

        /// <summary>A screen manager as the game builds it, run past its first fade so that the
        /// main menu is on.</summary>
        public ScreenRulesTests()
        {
            GameState.Reset();
            Game game = new Game();
            game.Content.RootDirectory = "Content";
            screens = new ScreenManager(game, game.Content, new GraphicsDeviceManager(game));
            screens.Update(GameManager.gameTime);
        }

        [Fact]
        public void TheFirstScreenRequestWins()
        {
            // The first request starts a change and returns true, and a second request before that
            // change ends is refused.
            Assert.True(screens.SetNextScreen(ScreenManager.ScreenType.Options, Vector4.Zero, 1f));
            Assert.False(screens.SetNextScreen(ScreenManager.ScreenType.Credits, Vector4.Zero, 1f));
            for (int frame = 0; frame < 40; frame++)
                screens.Update(GameManager.gameTime);
            Assert.True(screens.SetNextScreen(ScreenManager.ScreenType.Credits, Vector4.Zero, 1f));
        }

        [Fact]
        public void TheUpsellOpensOnceWhenTheTrialRunsOut()
        {
            // Outside trial mode, a clock at 10 doesn't trigger the upsell.
            GameManager.TriggeredUpSell = false;
            GameManager.TrialTime = 10;
            Guide.SimulateTrialMode = false;
            screens.Update(GameManager.gameTime);
            Assert.False(GameManager.TriggeredUpSell);

            Guide.SimulateTrialMode = true;
            // In trial mode the same update fires the upsell and sets TrialTime to 0.
            GameManager.TrialTime = 10;
            screens.Update(GameManager.gameTime);
            Assert.True(GameManager.TriggeredUpSell);
            Assert.Equal(0, GameManager.TrialTime);
            // Opening the upsell is itself a screen change, so other requests are refused until it
            // has finished.
            Assert.False(screens.SetNextScreen(ScreenManager.ScreenType.Options, Vector4.Zero, 1f));
            for (int frame = 0; frame < 40; frame++)
                screens.Update(GameManager.gameTime);
            Assert.True(screens.SetNextScreen(ScreenManager.ScreenType.Options, Vector4.Zero, 1f));
        }
    }
}
