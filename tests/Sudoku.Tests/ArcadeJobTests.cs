/*
 * Plays an arcade game end to end through the built game process. The test first checks three
 * pencils and the 04:57 clock, then fills the board with the solver's answer until a score
 * appears. On the next puzzle it enters three wrong digits, each costing a pencil, until the game
 * ends. Finally it checks that the score reaches the high-score list as Guest 1.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Sudoku.Tests
{
    public class ArcadeJobTests
    {
        [Fact]
        public void WrongEntriesCostPencilsUntilTheGameEnds()
        {
            using (GameProcess game = new GameProcess())
            {
                var screen = game.NewGame("Right", "Right");
                Assert.Contains(screen, l => l.EndsWith("\"3 / 3\""));
                Assert.Contains(screen, l => l.EndsWith("\"04:57\""));
                // The bug may take entries while the board fills, so the board is read and
                // filled again until the puzzle is scored.
                for (int i = 0; i < 10 && !screen.Any(l => l.Contains("\"SCORE ") && !l.EndsWith("\"SCORE 0\"")); i++)
                {
                    Board board = new Board(screen, 365, 105);
                    game.Send(board.Fill(board.Solution()).ToArray());
                    game.Send("wait 2000");
                    screen = game.Screen();
                }
                // Takes the last space-separated word of the SCORE line and trims its quotes, so a
                // line ending "SCORE 120" gives 120.
                int score = int.Parse(screen.Single(l => l.Contains("\"SCORE ")).Split(' ').Last().Trim('"'));
                Assert.True(score > 0);

                // After scoring, the screen shows the next puzzle, so the board is read afresh.
                Board next = new Board(screen, 365, 105);
                int?[,] solution = next.Solution();
                // Open cells as indexes i with column i % 9 and row i / 9; for example, i = 10 is
                // column 1, row 1.
                List<int> open = Enumerable.Range(0, 81).Where(i => next.Givens[i % 9, i / 9] == null).ToList();
                // The wrong digit is the solution plus one, wrapping 9 to 1, so it always differs;
                // cells open[2] and then open[1] are spoiled while the pencil count falls from 3
                // to 2 to 1.
                for (int pencils = 2; pencils >= 1; pencils--)
                {
                    int cell = open[pencils];
                    game.Send(next.Write(cell % 9, cell / 9, solution[cell % 9, cell / 9].Value % 9 + 1).ToArray());
                    // The game removes a wrong digit, as asserted below, so the model clears it
                    // too; the next Write then dials from 1 again.
                    next.Entries[cell % 9, cell / 9] = null;
                    game.Send("wait 300");
                    screen = game.Screen();
                    Assert.Contains(screen, l => l.EndsWith("\"" + pencils + " / 3\""));
                    Assert.Contains(screen, l => l.StartsWith("draw GameScreen/pencilbreak "));
                    Assert.Null(new Board(screen, 365, 105).Entries[cell % 9, cell / 9]);
                }
                // The third wrong entry takes the last pencil and ends the game.
                game.Send(next.Write(open[0] % 9, open[0] / 9, solution[open[0] % 9, open[0] / 9].Value % 9 + 1).ToArray());
                game.Send("wait 1000");
                var over = game.Screen();
                Assert.Contains(over, l => l.EndsWith("\"Out of pencils!\""));
                Assert.Contains(over, l => l.EndsWith("\"Your score is: " + score + "\""));
                // B leaves the results; the list must show Guest 1 and the score on the row at y
                // 228.
                game.Send("B", "wait 1500");
                var list = game.Screen();
                Assert.Contains(list, l => l.StartsWith("draw highscores/English/infobox "));
                Assert.Contains(list, l => l.StartsWith("text 545,228 ") && l.EndsWith("\"Guest 1\""));
                Assert.Contains(list, l => l.StartsWith("text 900,228 ") && l.EndsWith("\"" + score + "\""));
            }
        }
    }
}
