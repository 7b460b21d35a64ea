/*
 * Exercises the game's Scroll, InputManager and Bug rules directly on players built by
 * GameState.Player. The constructor calls GameState.Reset before each test so that no state
 * carries over. The shared collection runs these tests one at a time with the other tests that
 * touch GameManager's statics.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Sudoku.Managers;
using Xunit;

namespace Sudoku.Tests
{
    [Collection("Game state")]
    public class BoardRulesTests
    {
        public BoardRulesTests() { GameState.Reset(); }

        /// <summary>
        /// A connected pad; the defaults give no buttons, a released D-pad and a centred stick.
        /// </summary>
        static GamePadState Pad(GamePadButtons buttons = new GamePadButtons(), GamePadDPad dPad = new GamePadDPad(), Vector2 stick = new Vector2())
        {
            return new GamePadState { IsConnected = true, Buttons = buttons, DPad = dPad, ThumbSticks = new GamePadThumbSticks { Left = stick } };
        }

        [Fact]
        public void GivensStayClosedAndAnEntryIsLiftedWrittenOrCancelled()
        {
            // Only column 1, row 0 is open; every other cell is a given.
            GameManager.PlayerClass player = GameState.Player(1, 0);
            // The cursor starts on a given, so toggling opens nothing.
            player.Scroll.ToggleRowSelected(true);
            Assert.False(player.Scroll.RowSelected);

            player.Scroll.SelCol = 1;
            player.Scroll.ToggleRowSelected(true);
            Assert.True(player.Scroll.RowSelected);
            // Opening an empty cell starts the dial at 1, and closing it writes EnterNum into
            // PlayerAnswers.
            Assert.Equal(1, player.Scroll.EnterNum);
            player.Scroll.EnterNum = 7;
            player.Scroll.ToggleRowSelected(true);
            Assert.False(player.Scroll.RowSelected);
            Assert.Equal(7, player.PlayerAnswers[1, 0]);

            // Reopening a written cell lifts its digit into the dial and clears the answer;
            // toggling with false then cancels, which leaves the cell empty.
            player.Scroll.ToggleRowSelected(true);
            Assert.Equal(7, player.Scroll.EnterNum);
            Assert.Null(player.PlayerAnswers[1, 0]);
            player.Scroll.ToggleRowSelected(false);
            Assert.False(player.Scroll.RowSelected);
            Assert.Null(player.PlayerAnswers[1, 0]);
        }

        [Fact]
        public void TheSecondPlayerWritesOnTheFirstPlayersBoard()
        {
            // The second player's own grid has no open cells, so the 4 landing in Player1's
            // answers shows that co-op writes go to the first player's board.
            GameManager.Player1 = GameState.Player(2, 2);
            GameManager.PlayerClass second = GameState.Player();
            second.Scroll.SelCol = second.Scroll.SelRow = 2;
            second.Scroll.ToggleRowSelectedCoOp(true);
            Assert.True(second.Scroll.RowSelected);
            second.Scroll.EnterNum = 4;
            second.Scroll.ToggleRowSelectedCoOp(true);
            Assert.Equal(4, GameManager.Player1.PlayerAnswers[2, 2]);

            // Cell (3, 2) is a given on both boards, so it does not open.
            second.Scroll.SelCol = 3;
            second.Scroll.ToggleRowSelectedCoOp(true);
            Assert.False(second.Scroll.RowSelected);
        }

        [Fact]
        public void APressCountsOnlyOnTheFrameItStarts()
        {
            InputManager input = new InputManager();
            input.currentState.padState[0] = Pad(new GamePadButtons { A = ButtonState.Pressed });
            Assert.True(input.IsAButtonPressed(0));
            Assert.False(input.IsBButtonPressed(0));
            // The held A is counted on the frame it starts only; after EndInputProcessing, the
            // same state no longer counts.
            input.EndInputProcessing();
            Assert.False(input.IsAButtonPressed(0));
        }

        [Fact]
        public void TheDPadWrapsTheCursorAndTheStickStopsAtTheEdge()
        {
            InputManager input = new InputManager();
            GameManager.PlayerClass player = GameState.Player();
            player.Scroll.SelCol = 8;
            // Right moves column 8 round to 0, and Up lands the row on 8.
            input.currentState.padState[0] = Pad(dPad: new GamePadDPad { Right = ButtonState.Pressed, Up = ButtonState.Pressed });
            input.ProcessScrollInput(ref player);
            Assert.Equal(0, player.Scroll.SelCol);
            Assert.Equal(8, player.Scroll.SelRow);

            player.Scroll.SelCol = 8;
            // With both delays at 1000, the held stick moves the row up from 8 to 7. The column
            // stays at 8 on the edge instead of wrapping, and its delay goes back to 0.
            player.gamePadDelayX = player.gamePadDelayY = 1000;
            input.lastState.padState[0] = input.currentState.padState[0] = Pad(stick: new Vector2(1, 1));
            input.ProcessScrollInput(ref player);
            Assert.Equal(8, player.Scroll.SelCol);
            Assert.Equal(7, player.Scroll.SelRow);
            Assert.Equal(0, player.gamePadDelayX);
        }

        [Fact]
        public void NeitherCoOpPlayerOpensTheCellUnderTheOthersCursor()
        {
            // Player1 holds the shared board with (4, 4) and (5, 5) open, and pad slot 1 drives
            // Player2.
            GameManager.winningType = (int)GameManager.WinningType.CoOpFreePlay;
            GameManager.Player1 = GameState.Player(4, 4, 5, 5);
            GameManager.Player2 = GameState.Player();
            GameManager.Player2.playerIndex = 1;
            GameManager.Player1.Scroll.SelCol = GameManager.Player1.Scroll.SelRow = 4;
            GameManager.Player2.Scroll.SelCol = GameManager.Player2.Scroll.SelRow = 4;
            InputManager input = new InputManager();
            input.currentState.padState[1] = Pad(new GamePadButtons { A = ButtonState.Pressed });
            input.ProcessScrollInputCoOp(ref GameManager.Player2, ref GameManager.Player1);
            Assert.False(GameManager.Player2.Scroll.RowSelected);

            // No EndInputProcessing runs between the calls, so the same A press counts again. With
            // the cursors apart, the cell opens.
            GameManager.Player2.Scroll.SelCol = GameManager.Player2.Scroll.SelRow = 5;
            input.ProcessScrollInputCoOp(ref GameManager.Player2, ref GameManager.Player1);
            Assert.True(GameManager.Player2.Scroll.RowSelected);
        }

        [Fact]
        public void TheBugTakesAnEntryUnlessTheCursorIsWithinReach()
        {
            // It runs unguarded first, with the cursor at (8, 8), then guarded, with the cursor on
            // the target cell (0, 0).
            foreach (bool guarded in new[] { false, true })
            {
                GameManager.PlayerClass player = GameState.Player(0, 0);
                player.PlayerAnswers[0, 0] = 5;
                player.Scroll.SelCol = player.Scroll.SelRow = guarded ? 0 : 8;
                player.Bug.SpawnBug(true, ref player);
                player.Bug.NumberSnatched = false;
                // Up to 300 frames of one 60th of a second each, five seconds in all, stopping
                // once the bug either takes the number or runs off.
                for (int frame = 0; frame < 300 && !player.Bug.NumberSnatched && !player.Bug.ScaredOff; frame++)
                    player.Bug.BugUpdate(ref player);
                Assert.Equal(guarded, player.Bug.ScaredOff);
                Assert.Equal(guarded ? 5 : (int?)null, player.PlayerAnswers[0, 0]);
            }
        }
    }
}
