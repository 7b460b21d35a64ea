/*
 * Checks the high-score rules through GameManager and HighScores on the reset state. The first
 * test covers the order and ten-entry size of the arcade, timed and best-time lists. The second
 * covers the write-and-read round trip through the storage folder. The third covers the reset of
 * unreadable score and option files when storage connects.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Sudoku.Helpers;
using Sudoku.Managers;
using Xunit;

namespace Sudoku.Tests
{
    [Collection("Game state")]
    public class HighScoreRulesTests
    {
        public HighScoreRulesTests()
        {
            GameState.Reset();
            // The tests below expect every list to hold ten entries after this.
            GameManager.highScores.MakeNotNull();
        }

        static GameManager.PlayerClass Scorer(string name, int score)
        {
            GameManager.PlayerClass player = GameState.Player();
            player.GamerTag = name;
            player.Score = score;
            return player;
        }

        [Fact]
        public void ScoresGoInOrderAndTheListsKeepTen()
        {
            var scores = GameManager.highScores.finalScores;
            // Each name goes into both the arcade and the timed list, with a fresh player for each
            // check.
            foreach (var (name, score) in new[] { ("a", 300), ("b", 500), ("c", 400) })
            {
                GameManager.PlayerClass player = Scorer(name, score);
                GameManager.CheckHighScoreArcade(ref player);
                player = Scorer(name, score);
                GameManager.CheckHighScoreTimed(ref player);
            }
            // The scores 500, 400 and 300 put the names in the order b, c, a, and filling a list
            // never grows it past ten.
            Assert.Equal(new[] { "b", "c", "a" }, scores.loadedArcadeHighestScore.Take(3).Select(s => s.Name));
            Assert.Equal(new[] { "b", "c", "a" }, scores.loadedHighestScores.Take(3).Select(s => s.Name));
            Assert.Equal(10, scores.loadedArcadeHighestScore.Count);
            Assert.Equal(10, scores.loadedHighestScores.Count);

            // A score of 0 is not entered.
            GameManager.PlayerClass nobody = Scorer("d", 0);
            GameManager.CheckHighScoreArcade(ref nobody);
            Assert.DoesNotContain(scores.loadedArcadeHighestScore, s => s.Name == "d");

            // Best times rank shortest first, so 30 s goes before 90 s. The third slot is still
            // unnamed, and difficulty 0's list stays untouched.
            foreach (var (name, seconds) in new[] { ("slow", 90), ("fast", 30) })
            {
                GameManager.PlayerClass player = Scorer(name, 0);
                player.CurrentPuzzleDifficulty = 1;
                player.puzzleTime = TimeSpan.FromSeconds(seconds);
                GameManager.CheckHighScore(ref player);
            }
            var times = scores.Difficulty[1].loadedBestTime;
            Assert.Equal(new[] { "fast", "slow", "" }, times.Take(3).Select(t => t.Name));
            Assert.Equal(10, times.Count);
            Assert.Equal("", scores.Difficulty[0].loadedBestTime[0].Name);
        }

        [Fact]
        public void WrittenScoresAreReadBack()
        {
            HighScores highScores = GameManager.highScores;
            // With a device set, the arcade check writes its list under StorageDevice.Root, the
            // temporary folder from Reset.
            highScores.storageDevice = new StorageDevice();
            GameManager.PlayerClass player = Scorer("a", 300);
            GameManager.CheckHighScoreArcade(ref player);

            // Replacing finalScores with a new object means the asserted values can only come from
            // the file.
            highScores.finalScores = new HighScores.FinalScores();
            Assert.True(highScores.LoadScores());
            Assert.Equal("a", highScores.finalScores.loadedArcadeHighestScore[0].Name);
            Assert.Equal(300, highScores.finalScores.loadedArcadeHighestScore[0].Score);
            Assert.Equal(10, highScores.finalScores.loadedHighestScores.Count);
        }

        [Fact]
        public void UnreadableFilesAreResetOnConnect()
        {
            string folder = Directory.CreateDirectory(Path.Combine(StorageDevice.Root, GameOptions.FolderID)).FullName;
            // A truncated score file and an options file that is not XML.
            File.WriteAllText(Path.Combine(folder, "Highscores.xml"), "<FinalScores><loadedHighestScores>");
            File.WriteAllText(Path.Combine(folder, "GameOptions.xml"), "not xml");
            // Set away from 5, so the assert can see the options being reset.
            GameOptions.gameOptions.musicVolume = 1;

            GameManager.highScores = new HighScores();
            GameManager.highScores.ConnectToStorageDevice();
            // The checks follow Guide.RunCallbacks, after which connecting is expected to be
            // complete.
            Guide.RunCallbacks();

            Assert.True(GameManager.isStorageDeviceConnected);
            HighScores.FinalScores scores = GameManager.highScores.finalScores;
            Assert.Equal(10, scores.loadedHighestScores.Count);
            Assert.Equal(10, scores.loadedArcadeHighestScore.Count);
            Assert.All(scores.Difficulty, list => Assert.Equal(10, list.loadedBestTime.Count));
            Assert.Equal(5, GameOptions.gameOptions.musicVolume);
            // LoadOptions now succeeds and gives 5, so the reset also rewrote GameOptions.xml as
            // readable.
            Assert.True(GameOptions.LoadOptions());
            Assert.Equal(5, GameOptions.gameOptions.effectVolume);
        }
    }
}
