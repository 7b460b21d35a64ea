/*
 * End-to-end checks of two-pad play, where pad 2's inputs carry the "2 " prefix. Each pad's board
 * is read on its own side: pad 1's at 75,105 and pad 2's at 640,105 with pad 2's highlight
 * texture. The first test plays a first-to-2 game and then an arcade game that runs out of
 * pencils. The second test checks gamer names and pictures and the name saved with a best time.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Sudoku.Tests
{
    public class VersusJobTests
    {
        [Fact]
        public void EachPadPlaysItsBoardAndTheGameEndsWithBothResults()
        {
            using (GameProcess game = new GameProcess())
            {
                // First to 2 puzzles at the easiest difficulty; pad 2 joins and starts.
                game.Send("wait 1500", "Down", "A", "wait 1500", "Right", "Right", "Right", "Down", "Down", "Left", "Left", "2 A", "wait 3000");
                var screen = game.Screen();
                // Pad 2's board uses the "2 " input prefix and is read with the highlight_p2
                // cursor.
                Board right = new Board(screen, 640, 105, "2 ", "GameScreen/highlight_p2");
                int cell = Enumerable.Range(0, 81).First(i => right.Givens[i % 9, i / 9] == null);
                int value = right.Solution()[cell % 9, cell / 9].Value;
                game.Send(right.Write(cell % 9, cell / 9, value).ToArray());
                game.Send("wait 100");
                screen = game.Screen();
                // Pad 2's entry shows on its own board, and pad 1's board still has no entries.
                Assert.Equal(value, new Board(screen, 640, 105, "2 ", "GameScreen/highlight_p2").Entries[cell % 9, cell / 9]);
                Assert.All(new Board(screen, 75, 105).Entries.Cast<int?>(), Assert.Null);

                for (int puzzle = 0; puzzle < 2; puzzle++)
                {
                    Board left = new Board(screen, 75, 105);
                    // Pad 1 solves two puzzles in turn, each read from the latest frame, and so
                    // reaches 2 first.
                    game.Send(left.Fill(left.Solution()).ToArray());
                    game.Send("wait 2500");
                    screen = game.Screen();
                }
                Assert.Contains(screen, l => l.EndsWith("\"The winner is: Guest 1\""));

                // Arcade: the pencils are shared, and three wrong entries end the game.
                game.Send("B", "wait 1500", "A", "wait 1500", "Right", "Right", "A", "wait 3000");
                Board arcade = new Board(game.Screen(), 75, 105);
                int?[,] solution = arcade.Solution();
                foreach (int open in Enumerable.Range(0, 81).Where(i => arcade.Givens[i % 9, i / 9] == null).Take(3))
                {
                    // Each of the first three open cells gets a wrong digit, v % 9 + 1.
                    game.Send(arcade.Write(open % 9, open / 9, solution[open % 9, open / 9].Value % 9 + 1).ToArray());
                    // Arcade clears a wrong entry, so the local board is cleared to match before
                    // the next Write.
                    arcade.Entries[open % 9, open / 9] = null;
                }
                game.Send("wait 1000");
                var over = game.Screen();
                // Three wrong entries use up the shared pencils, and both players score 0.
                Assert.Contains(over, l => l.EndsWith("\"Out of pencils!\""));
                Assert.Contains(over, l => l.EndsWith("\"Guest 1's score is: 0\""));
                Assert.Contains(over, l => l.EndsWith("\"Guest 2's score is: 0\""));
            }
        }

        [Fact]
        public void SignedInGamersPlayUnderTheirGamertags()
        {
            using (GameProcess game = new GameProcess())
            {
                game.Send("signin Alice", "wait 1500", "Down", "A", "wait 1500", "Down", "Left", "Left", "2 A", "wait 3000");
                var screen = game.Screen();
                // The signed-in gamer on pad 1 gets a picture at the left and their gamertag,
                // while pad 2 plays as Guest 2.
                Assert.Contains("draw GamerPicture dest 74,50,64,64 src - color 255,255,255,255", screen);
                Assert.Contains(screen, l => l.StartsWith("text 143,34 ") && l.EndsWith("\"Alice\""));
                Assert.Contains(screen, l => l.StartsWith("text 853,34 ") && l.EndsWith("\"Guest 2\""));

                // Pad 2 signing in during play adds its picture at the right and replaces Guest 2
                // with its gamertag.
                game.Send("2 signin Bob", "wait 100");
                screen = game.Screen();
                Assert.Contains("draw GamerPicture dest 1142,50,64,64 src - color 255,255,255,255", screen);
                Assert.Contains(screen, l => l.StartsWith("text 853,34 ") && l.EndsWith("\"Bob\""));

                Board left = new Board(screen, 75, 105);
                game.Send(left.Fill(left.Solution()).ToArray());
                game.Send("wait 300", "Start", "wait 200");
                game.Screen();
                // The top entry of the first best-time list is saved under pad 1's gamertag.
                XElement best = XDocument.Load(Path.Combine(game.SaveFolder, "Highscores.xml")).Descendants("loadedBestTime").First().Elements().First();
                Assert.Equal("Alice", best.Element("Name").Value);
            }
        }
    }
}
