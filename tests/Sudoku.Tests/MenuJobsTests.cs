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
                game.Send("wait 1500");
                var screen = game.Screen();
                Assert.Contains(screen, l => l.StartsWith("draw Menus/English/MainLogo "));
                Assert.Equal(8, screen.Count(l => l.StartsWith("draw Menus/English/MainMenuItems ")));
                Assert.Contains(screen, l => l.StartsWith("draw Menus/Cursor "));
                Assert.Contains(screen, l => l.Contains("\"TRIAL TIME REMAINING: 29"));

                XDocument scores = XDocument.Load(Path.Combine(game.SaveFolder, "Highscores.xml"));
                Assert.All(scores.Descendants("loadedBestTime"), list => Assert.Equal(10, list.Elements().Count()));
                Assert.Equal(10, scores.Descendants("loadedHighestScores").Elements().Count());
                Assert.Equal(10, scores.Descendants("loadedArcadeHighestScore").Elements().Count());
                XDocument options = XDocument.Load(Path.Combine(game.SaveFolder, "GameOptions.xml"));
                Assert.Equal("5", options.Root.Element("musicVolume").Value);
                Assert.Equal("5", options.Root.Element("effectVolume").Value);
            }
        }

        [Fact]
        public void BackAsksBeforeTheGameExits()
        {
            using (GameProcess game = new GameProcess())
            {
                game.Send("wait 1500", "Back");
                Assert.EndsWith("buttons: 0=Exit the game 1=Cancel focus 1", game.Next("messagebox "));
                game.Send("B");
                Assert.Equal("messagebox answer null", game.Next("messagebox "));
                game.Send("wait 100");
                Assert.Contains(game.Screen(), l => l.StartsWith("draw Menus/English/MainLogo "));

                game.Send("Back", "Up", "A");
                game.Next("messagebox \"");
                Assert.Equal("messagebox answer 0", game.Next("messagebox "));
                Assert.Equal(0, game.ExitCode());
            }
        }
    }
}
