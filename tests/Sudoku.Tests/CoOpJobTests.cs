/*
 * Plays co-op end to end. Both pads' cursors are read from the same screen, with pad 2's lines
 * prefixed "2 " and drawn with its own highlight. The test checks that pad 2 cannot open the cell
 * under pad 1's cursor. It checks that digits from both pads land on one shared board, and that
 * waiting two minutes ends the game with "Out of time!" and a score of 0.
 */
using System.Linq;
using Xunit;

namespace Sudoku.Tests
{
    public class CoOpJobTests
    {
        [Fact]
        public void BothPadsShareOneBoardUntilTheClockEndsTheGame()
        {
            using (GameProcess game = new GameProcess())
            {
                game.Send("wait 1500", "Down", "A", "wait 1500", "Right", "Right", "Right", "Right", "Right", "2 A", "wait 3000");
                var screen = game.Screen();
                Board one = new Board(screen, 365, 105);
                Board two = new Board(screen, 365, 105, "2 ", "GameScreen/highlight_p2");
                int?[,] solution = one.Solution();
                // The first two open cells in index order; both pads aim at these.
                int[] open = Enumerable.Range(0, 81).Where(i => one.Givens[i % 9, i / 9] == null).Take(2).ToArray();

                // Pad 2 cannot open the cell under pad 1's cursor.
                game.Send(one.Move(open[0] % 9, open[0] / 9).ToArray());
                game.Send(two.Move(open[0] % 9, open[0] / 9).ToArray());
                game.Send("2 A", "wait 100");
                // The refusal is read from the frame of pad 2's highlight, whose draw line must
                // use source 96,0.
                Assert.Contains(game.Screen(), l => l.StartsWith("draw GameScreen/highlight_p2 ") && l.EndsWith(" src 96,0,96,96 color 255,255,255,255"));

                game.Send(two.Write(open[1] % 9, open[1] / 9, solution[open[1] % 9, open[1] / 9].Value).ToArray());
                game.Send(one.Write(open[0] % 9, open[0] / 9, solution[open[0] % 9, open[0] / 9].Value).ToArray());
                game.Send("wait 100");
                // Reading the board once from pad 1's view shows both pads' digits, proving the
                // board is shared.
                Board shared = new Board(game.Screen(), 365, 105);
                Assert.Equal(solution[open[0] % 9, open[0] / 9], shared.Entries[open[0] % 9, open[0] / 9]);
                Assert.Equal(solution[open[1] % 9, open[1] / 9], shared.Entries[open[1] % 9, open[1] / 9]);

                game.Send("wait 120000");
                var over = game.Screen();
                Assert.Contains(over, l => l.EndsWith("\"Out of time!\""));
                Assert.Contains(over, l => l.EndsWith("\"Your score is: 0\""));
            }
        }
    }
}
