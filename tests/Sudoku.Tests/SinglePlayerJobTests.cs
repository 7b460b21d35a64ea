/*
 * End-to-end checks of single-player play against a live GameProcess: checking a full board, the
 * tutorial at the easiest difficulty, the pause menu, and saving and resuming a game. Board reads
 * a frame at 365,105 into givens and entries, gives the grid's solution, and turns moves into
 * input strings. A cell number i from 0 to 80 maps to [i % 9, i / 9]; for example, i = 10 gives
 * [1, 1].
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Sudoku.Tests
{
    public class SinglePlayerJobTests
    {
        [Fact]
        public void AFullBoardIsCheckedAndTheRightOneOpensTheNextPuzzle()
        {
            using (GameProcess game = new GameProcess())
            {
                Board board = new Board(game.NewGame(), 365, 105);
                int?[,] solution = board.Solution();
                // The last open cell in index order gets a wrong digit, right % 9 + 1; for
                // example, 7 becomes 8.
                int last = Enumerable.Range(0, 81).Last(i => board.Givens[i % 9, i / 9] == null);
                int right = solution[last % 9, last / 9].Value;
                solution[last % 9, last / 9] = right % 9 + 1;
                game.Send(board.Fill(solution).ToArray());
                game.Send("wait 300");
                var full = game.Screen();
                // A full but wrong board is marked incorrect and keeps all its entries.
                Assert.Contains(full, l => l.StartsWith("draw Menus/English/incorrect "));
                Assert.Equal(81 - board.Count, new Board(full, 365, 105).Entries.Cast<int?>().Count(v => v.HasValue));

                // With the digit restored and the board entered again, the puzzle counts as solved
                // and NewRecord is drawn.
                solution[last % 9, last / 9] = right;
                game.Send(board.Fill(solution).ToArray());
                game.Send("wait 300");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw GameScreen/English/NewRecord "));
                // After 3000 ms the next puzzle is up: the puzzle count reads 1 and the givens
                // differ.
                game.Send("wait 3000");
                var next = game.Screen();
                Assert.Contains(next, l => l.EndsWith("\"PUZZLES 1\""));
                Assert.NotEqual(board.Givens, new Board(next, 365, 105).Givens);

                game.Send("Start", "wait 200");
                game.Screen();
                // The top entry of the third best-time list must be this run's Guest 1.
                XElement best = XDocument.Load(Path.Combine(game.SaveFolder, "Highscores.xml")).Descendants("loadedBestTime").ElementAt(2).Elements().First();
                Assert.Equal("Guest 1", best.Element("Name").Value);
            }
        }

        [Fact]
        public void DifficultyZeroShowsTheSixTutorialPagesThenStartsTheGame()
        {
            using (GameProcess game = new GameProcess())
            {
                // A opens single player. Down and three Lefts move the setting down to difficulty
                // 0, and A starts the game.
                game.Send("wait 1500", "A", "wait 1500", "Down", "Left", "Left", "Left", "A", "wait 1500");
                // The six tutorial pages come in this order, and each one is checked and then left
                // with A.
                foreach (string page in new[] { "sudoku", "freeplay", "timed", "arcade", "firstton", "controls" })
                {
                    var screen = game.Screen();
                    Assert.Contains(screen, l => l.StartsWith("draw Tutorial/howtoplay_" + page + " "));
                    // Only the last page, controls, shows the pressa_sing prompt; every other page
                    // shows pressa_cont.
                    Assert.Contains(screen, l => l.StartsWith(page == "controls" ? "draw Menus/English/pressa_sing " : "draw Menus/English/pressa_cont "));
                    game.Send("A");
                }
                game.Send("wait 3000");
                // Once the tutorial ends, the paper texture shows that the game screen is up.
                Assert.Contains(game.Screen(), l => l.StartsWith("draw GameScreen/paper "));
            }
        }

        [Fact]
        public void ThePauseMenuResumesSavesThroughOptionsAndReturnsToTheMenu()
        {
            using (GameProcess game = new GameProcess())
            {
                Board board = new Board(game.NewGame(), 365, 105);
                game.Send("Start", "wait 500");
                var paused = game.Screen();
                // While paused, the Paused art is drawn and the board's paper is not.
                Assert.Contains(paused, l => l.StartsWith("draw GameScreen/English/Paused "));
                Assert.DoesNotContain(paused, l => l.StartsWith("draw GameScreen/paper "));
                // A on the first pause item resumes play.
                game.Send("A", "wait 100");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw GameScreen/paper "));

                // The second pause item opens the game options, and B comes back to the same
                // puzzle.
                game.Send("Start", "Down", "A", "wait 1500");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/English/gameoptions "));
                game.Send("B", "wait 1500");
                Assert.Equal(board.Givens, new Board(game.Screen(), 365, 105).Givens);

                // The third pause item asks before returning to the menu, with Cancel focused. Up
                // and A then pick Return.
                game.Send("Start", "Down", "Down", "A");
                Assert.EndsWith("\"This game will be saved so that you can resume it later.\" buttons: 0=Return to menu 1=Cancel focus 1", game.Next("messagebox "));
                game.Send("Up", "A", "wait 1500");
                var menu = game.Screen();
                Assert.Contains(menu, l => l.StartsWith("draw Menus/English/MainLogo "));
                // The resume item is now drawn from src 300,90 in white. ResumeOpensTheSavedGame
                // shows it from src 0,90 in grey when nothing is saved.
                Assert.Contains("draw Menus/English/MainMenuItems dest 490,365,300,45 src 300,90,300,45 color 255,255,255,255", menu);

                // A timed game ends at once and records its score.
                board = new Board(game.NewGame("Right"), 365, 105);
                game.Send(board.Fill(board.Solution()).ToArray());
                game.Send("wait 2000", "Start", "Down", "Down", "A", "wait 1500");
                var list = game.Screen();
                // The score list is up, with Guest 1 in the top row.
                Assert.Contains(list, l => l.StartsWith("draw highscores/English/bestscore "));
                Assert.Contains(list, l => l.StartsWith("text 545,228 ") && l.EndsWith("\"Guest 1\""));
            }
        }

        [Fact]
        public void ResumeOpensTheSavedGame()
        {
            using (GameProcess game = new GameProcess())
            {
                // Two Downs reach the resume item. With no saved game it is grey, and A leaves the
                // main menu up.
                game.Send("wait 1500", "Down", "Down", "A", "wait 1500");
                var menu = game.Screen();
                Assert.Contains("draw Menus/English/MainMenuItems dest 490,365,300,45 src 0,90,300,45 color 169,169,169,255", menu);
                Assert.Contains(menu, l => l.StartsWith("draw Menus/English/MainLogo "));

                // Two Ups bring the cursor back to the top item before NewGame.
                game.Send("Up", "Up");
                Board board = new Board(game.NewGame(), 365, 105);
                int cell = Enumerable.Range(0, 81).First(i => board.Givens[i % 9, i / 9] == null);
                // Write enters the right digit in the first open cell.
                game.Send(board.Write(cell % 9, cell / 9, board.Solution()[cell % 9, cell / 9].Value).ToArray());
                // This pauses, returns to the menu and confirms, then picks the resume item from
                // the main menu.
                game.Send("Start", "Down", "Down", "A", "Up", "A", "wait 1500", "Down", "Down", "A", "wait 1500");
                Board resumed = new Board(game.Screen(), 365, 105);
                Assert.Equal(board.Givens, resumed.Givens);
                // The resumed board has the same givens and the one entry that was made.
                Assert.Equal(board.Entries, resumed.Entries);
            }
        }
    }
}
