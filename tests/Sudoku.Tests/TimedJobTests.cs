/*
 * End-to-end check of timed mode: solve one puzzle, let the clock run out, and find the same score
 * in the results text and in the top row of the score list. The score is read from the frame's
 * SCORE text, so every later check compares against the number the game itself showed.
 */
using System.Linq;
using Xunit;

namespace Sudoku.Tests
{
    public class TimedJobTests
    {
        [Fact]
        public void TheClockEndsTheGameAndATopTenScoreOpensTheTimedList()
        {
            using (GameProcess game = new GameProcess())
            {
                var screen = game.NewGame("Right");
                Assert.Contains(screen, l => l.EndsWith("\"TIME REMAINING\""));
                // The clock shows 01:57 once NewGame returns.
                Assert.Contains(screen, l => l.EndsWith("\"01:57\""));
                Board board = new Board(screen, 365, 105);
                game.Send(board.Fill(board.Solution()).ToArray());
                game.Send("wait 2000");
                // The SCORE line's last space-separated token is the number followed by a closing
                // quote, which is trimmed before parsing.
                int score = int.Parse(game.Screen().Single(l => l.Contains("\"SCORE ")).Split(' ').Last().Trim('"'));
                Assert.True(score > 256, "the time bonus is added to the 256 points of difficulty 2");

                // 120000 ms is longer than the 01:57 left, so the clock runs out.
                game.Send("wait 120000");
                var over = game.Screen();
                Assert.Contains(over, l => l.EndsWith("\"Out of time!\""));
                Assert.Contains(over, l => l.EndsWith("\"Your score is: " + score + "\""));
                game.Send("B", "wait 1500");
                var list = game.Screen();
                Assert.Contains(list, l => l.StartsWith("draw highscores/English/bestscore "));
                Assert.Contains(list, l => l.StartsWith("text 545,228 ") && l.EndsWith("\"Guest 1\""));
                // 896,228 is the score column of the top row, next to the name at 545,228.
                Assert.Contains(list, l => l.StartsWith("text 896,228 ") && l.EndsWith("\"" + score + "\""));
            }
        }
    }
}
