/*
 * End-to-end checks of the main menu, run against a live game through GameProcess. Each test sends
 * inputs and waits as strings, then reads the drawn frame and the XML save files the game writes.
 * Frame lines name a texture with its dest and src rectangles and color, or a text position with
 * its quoted string, so the assertions match them by prefix, suffix or whole line. Menu items are
 * reached by counting Down presses from the top item. A second GameProcess given the first one's
 * Home sees what the first one saved, as the restart tests assert.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Sudoku.Tests
{
    public class MenuJobsTests
    {
        [Fact]
        public void StartOpensTheMainMenuAndWritesTheSaveFiles()
        {
            using (GameProcess game = new GameProcess())
            {
                // Waits are in milliseconds. 1500 gives the menu time to come up before the frame
                // is read, and the later menu steps use the same wait after each screen change.
                game.Send("wait 1500");
                var screen = game.Screen();
                Assert.Contains(screen, l => l.StartsWith("draw Menus/English/MainLogo "));
                // Exactly eight draws come from the MainMenuItems sheet, so a change in the number
                // of menu draws breaks this check.
                Assert.Equal(8, screen.Count(l => l.StartsWith("draw Menus/English/MainMenuItems ")));
                Assert.Contains(screen, l => l.StartsWith("draw Menus/Cursor "));
                // Only the leading 29 of the trial countdown is matched, since the exact seconds
                // depend on timing. TrialJobTests pins the full text.
                Assert.Contains(screen, l => l.Contains("\"TRIAL TIME REMAINING: 29"));

                // The save files already exist after the first start and hold defaults: ten
                // entries in each best-time list and in both score lists.
                XDocument scores = XDocument.Load(Path.Combine(game.SaveFolder, "Highscores.xml"));
                // Assert.All runs the count over every loadedBestTime element, not just the first.
                Assert.All(scores.Descendants("loadedBestTime"), list => Assert.Equal(10, list.Elements().Count()));
                Assert.Equal(10, scores.Descendants("loadedHighestScores").Elements().Count());
                Assert.Equal(10, scores.Descendants("loadedArcadeHighestScore").Elements().Count());
                XDocument options = XDocument.Load(Path.Combine(game.SaveFolder, "GameOptions.xml"));
                // Both volumes start at 5, which the options test below relies on when it counts
                // Left presses.
                Assert.Equal("5", options.Root.Element("musicVolume").Value);
                Assert.Equal("5", options.Root.Element("effectVolume").Value);
            }
        }

        [Fact]
        public void BackAsksBeforeTheGameExits()
        {
            using (GameProcess game = new GameProcess())
            {
                // Back on the main menu opens the exit box. Next returns its line, which ends with
                // the button indices and the focused one, Cancel at 1.
                game.Send("wait 1500", "Back");
                Assert.EndsWith("buttons: 0=Exit the game 1=Cancel focus 1", game.Next("messagebox "));
                // B cancels the box. The game reports that as a null answer, and the main menu
                // stays up.
                game.Send("B");
                Assert.Equal("messagebox answer null", game.Next("messagebox "));
                game.Send("wait 100");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/English/MainLogo "));

                // Up moves focus from Cancel (1) to Exit (0), and A confirms.
                game.Send("Back", "Up", "A");
                // This read skips the box's own line, whose title starts with a quote, so the next
                // messagebox line read is the answer.
                game.Next("messagebox \"");
                Assert.Equal("messagebox answer 0", game.Next("messagebox "));
                // Answer 0 closes the game, and it exits with code 0.
                Assert.Equal(0, game.ExitCode());
            }
        }
    
        [Fact]
        public void OptionsSetTheVolumesAndTheNextStartLoadsThem()
        {
            string home;
            using (GameProcess game = new GameProcess())
            {
                // Home is kept so that the second process below starts from the save files this
                // one writes.
                home = game.Home;
                // Three Downs select the fourth menu item, the audio options.
                game.Send("wait 1500", "Down", "Down", "Down", "A", "wait 1500");
                // At the default volume 5 the bar's src x is 1000, which is 200 per volume step.
                // The saved file below shows that this bar at y 350 is the effect volume.
                Assert.Contains("draw Menus/English/AudioMenuBarItems dest 475,350,200,40 src 1000,0,200,40 color 255,255,255,255", game.Screen());
                // Two Lefts take the effect volume from 5 to 3. Down moves to the music bar, and
                // five Lefts take it from 5 to 0. B goes back to the menu and writes
                // GameOptions.xml.
                game.Send("Left", "Left", "Down", "Left", "Left", "Left", "Left", "Left", "B", "wait 1500");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/English/MainLogo "));
                XDocument options = XDocument.Load(Path.Combine(game.SaveFolder, "GameOptions.xml"));
                Assert.Equal("3", options.Root.Element("effectVolume").Value);
                Assert.Equal("0", options.Root.Element("musicVolume").Value);
            }
            // A new process on the same home has to load the saved volumes.
            using (GameProcess game = new GameProcess(home))
            {
                game.Send("wait 1500", "Down", "Down", "Down", "A", "wait 1500");
                var screen = game.Screen();
                // Effect volume 3 gives src x 3 * 200 = 600, and the music bar at y 425 shows src
                // x 0 for volume 0.
                Assert.Contains("draw Menus/English/AudioMenuBarItems dest 475,350,200,40 src 600,0,200,40 color 255,255,255,255", screen);
                Assert.Contains("draw Menus/English/AudioMenuBarItems dest 475,425,200,40 src 0,0,200,40 color 128,128,128,255", screen);
            }
        }

        [Fact]
        public void HighScoresShowWhatAGameRecordedAfterARestart()
        {
            string home;
            using (GameProcess game = new GameProcess())
            {
                home = game.Home;
                // NewGame's extra inputs set options before play starts. 365,105 is where the
                // single-player board is read from the frame.
                Board board = new Board(game.NewGame("Down", "Left", "Left"), 365, 105);
                // Fill turns the solved grid into input strings, and they are sent as one batch.
                game.Send(board.Fill(board.Solution()).ToArray());
                game.Send("wait 300", "Start", "wait 200");
                game.Screen();
            }
            using (GameProcess game = new GameProcess(home))
            {
                // Four Downs select the fifth item, the high score lists, which open on a
                // best-time list.
                game.Send("wait 1500", "Down", "Down", "Down", "Down", "A", "wait 1500");
                var times = game.Screen();
                Assert.Contains(times, l => l.StartsWith("draw highscores/English/besttime "));
                // 545,228 is the name position of the top row, so Guest 1 there is the run
                // recorded by the first process.
                Assert.Contains(times, l => l.StartsWith("text 545,228 ") && l.EndsWith("\"Guest 1\""));
                game.Send("Right");
                // Right moves to another best-time list, which has no entry from that run.
                Assert.DoesNotContain(game.Screen(), l => l.EndsWith("\"Guest 1\""));
                game.Send("Down");
                // Each Down moves to the next view: first the info box, then the best-score list.
                Assert.Contains(game.Screen(), l => l.StartsWith("draw highscores/English/infobox "));
                game.Send("Down");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw highscores/English/bestscore "));
                // B leaves the lists and returns to the main menu.
                game.Send("B", "wait 1500");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/English/MainLogo "));
            }
        }

        [Fact]
        public void CreditsReturnToTheMenu()
        {
            using (GameProcess game = new GameProcess())
            {
                // Five Downs select the sixth item, the credits. Y leaves them.
                game.Send("wait 1500", "Down", "Down", "Down", "Down", "Down", "A", "wait 1500");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/credits "));
                game.Send("Y", "wait 1500");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/English/MainLogo "));
            }
        }
    
        [Fact]
        public void AJapaneseCultureTakesTheJapaneseStringsAndArt()
        {
            // The process runs under a Japanese locale, so the game takes its strings and its art
            // folder from the Japanese set.
            using (GameProcess game = new GameProcess(language: "ja_JP.UTF-8"))
            {
                // A opens the single-player menu, whose art comes from Menus/Japanese.
                game.Send("wait 1500", "A", "wait 1500");
                var screen = game.Screen();
                Assert.Contains(screen, l => l.StartsWith("draw Menus/Japanese/singleplayer "));
                Assert.Contains(screen, l => l.Contains("\"体験版の残り時間: 29"));
                // B goes back to the main menu, where Back opens the exit box in Japanese with the
                // same button indices and focus as the English one.
                game.Send("B", "wait 1500", "Back");
                Assert.Equal("messagebox \"よろしいですか？\" \"ゲームを終了しますか？\" buttons: 0=ゲームを終了する 1=キャンセル focus 1", game.Next("messagebox "));
            }
        }
    }
}
