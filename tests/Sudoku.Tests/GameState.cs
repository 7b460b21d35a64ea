using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Sudoku.Helpers;
using Sudoku.Managers;
using Xunit;

namespace Sudoku.Tests
{
    /// <summary>The rule tests share the game's static state, so they run one at a time.</summary>
    [CollectionDefinition("Game state", DisableParallelization = true)]
    public class GameStateCollection { }

    static class GameState
    {
        /// <summary>One 60th of a second, a fresh storage folder, and the default game settings.</summary>
        public static void Reset()
        {
            GameManager.gameTime = new GameTime(TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));
            StorageDevice.Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sudoku-" + Guid.NewGuid().ToString("N"))).FullName;
            GameManager.highScores = new HighScores();
            GameManager.isNotSelectingDevice = false;
            GameManager.winningType = 0;
            GameManager.GameMPSel = 0;
            GameManager.Health = 3;
            GameManager.TimeRemaining = 0;
            GameOptions.DifficultyLevel = 0;
            GameManager.audioManager.audioEngine = new AudioEngine("content/Audio/AudioProject.xgs");
            GameManager.audioManager.soundBank = new SoundBank(GameManager.audioManager.audioEngine, "content/Audio/Sound Bank.xsb");
        }

        /// <summary>A player on a generated grid whose givens are all but the listed cells
        /// ([col, row] pairs), with a scroll and its animations.</summary>
        public static GameManager.PlayerClass Player(params int[] open)
        {
            GameManager.PlayerClass player = new GameManager.PlayerClass();
            player.Scroll = new Scroll(ref player);
            player.Scroll.Location = new Vector2(365, 105);
            Texture2D none = null;
            SpriteBatch batch = null;
            player.aniNewRecord = new Animation(ref batch, ref none);
            player.aniTopTen = new Animation(ref batch, ref none);
            player.aniIncorrect = new Animation(ref batch, ref none);
            player.aniBrokenPencil = new Animation(ref batch, ref none);
            GameManager.PuzzleClass grid = new GameManager.PuzzleClass();
            new Solution().GenerateSolution(ref grid);
            player.Solution = grid.Solution;
            player.Puzzle = (int?[,])grid.Solution.Clone();
            for (int i = 0; i < open.Length; i += 2)
                player.Puzzle[open[i], open[i + 1]] = null;
            player.PlayerAnswers = (int?[,])player.Puzzle.Clone();
            return player;
        }
    }
}
