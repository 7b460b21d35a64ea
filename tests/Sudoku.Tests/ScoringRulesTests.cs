/*
 * Unit checks of GameManager's scoring and end-of-game rules, driven by setting its static fields
 * and calling its methods on a player from GameState.Player. Like the other in-process tests, it
 * runs in the "Game state" collection and resets before each test. Solve fakes a finished
 * difficulty-2 puzzle so that CheckIfNewPuzzleNeeded scores it. The expected scores are built from
 * the 256 base points the constructor sets.
 */
using System;
using Sudoku.Helpers;
using Sudoku.Managers;
using Xunit;

namespace Sudoku.Tests
{
    [Collection("Game state")]
    public class ScoringRulesTests
    {
        public ScoringRulesTests()
        {
            GameState.Reset();
            // ScoringSystem[0, 2] holds the points for a difficulty-2 puzzle, and each expected
            // score below adds 256 per solve.
            GameManager.ScoringSystem[0, 2] = 256;
        }

        /// <summary>A difficulty-2 puzzle solved in the given time, its scroll rolled up and
        /// another puzzle queued, so that CheckIfNewPuzzleNeeded scores it.</summary>
        static void Solve(GameManager.PlayerClass player, int seconds, int penalty = 0)
        {
            player.isPuzzleClosed = false;
            player.Solved = true;
            player.Scroll.IsAnimating = false;
            player.Scroll.PaperBottom = 100;
            player.PuzzleQueue.Add(new GameManager.PuzzleClass());
            player.CurrentPuzzleDifficulty = 2;
            player.puzzleTime = TimeSpan.FromSeconds(seconds);
            player.PenaltyScore = penalty;
            GameManager.CheckIfNewPuzzleNeeded(ref player);
        }

        /// <summary>
        /// These cases encode the scoring rules. A 60-second solve earns a 4000 time bonus, and
        /// penalty 2 takes 200 off it. At 300 seconds no bonus is left. Co-op timed halves the
        /// reduced bonus: (4000 - 200) / 2 = 1900. Freeplay scores nothing.
        /// </summary>
        [Theory]
        [InlineData(GameManager.WinningType.Timed, 60, 256 + 4000 - 200)]
        [InlineData(GameManager.WinningType.Timed, 300, 256)]
        [InlineData(GameManager.WinningType.CoOpTimed, 60, 256 + (4000 - 200) / 2)]
        [InlineData(GameManager.WinningType.Freeplay, 60, 0)]
        public void ASolvedPuzzleScoresItsPointsAndTimeBonusWithoutExperienceInTimedModes(GameManager.WinningType type, int seconds, int score)
        {
            GameManager.winningType = (int)type;
            GameManager.PlayerClass player = GameState.Player();
            // Every case passes penalty 2, and scoring has to use it and reset it to 0.
            Solve(player, seconds, penalty: 2);
            Assert.Equal(score, player.Score);
            Assert.Equal(1, player.PuzzleCount);
            // Experience stays 0 outside arcade, and Solved is cleared once the puzzle is scored.
            Assert.Equal(0, player.Experience);
            Assert.False(player.Solved);
            Assert.Equal(0, player.PenaltyScore);
        }

        [Fact]
        public void ArcadeExperienceLevelsUpAddingHealthDifficultyAndCappedTime()
        {
            GameManager.winningType = (int)GameManager.WinningType.Arcade;
            // Health 2, 600000 time remaining and difficulty 3 start below the values reached
            // after a level-up, so each change shows.
            GameManager.Health = 2;
            GameManager.TimeRemaining = 600000;
            GameOptions.DifficultyLevel = 3;
            GameManager.PlayerClass player = GameState.Player();
            player.SpawnChance = 3;
            // This is the expected difficulty after each solve: it is still 3 after the first
            // level-up and 4 from the second on.
            int[] difficulty = { 3, 4, 4, 4 };
            for (int solved = 0; solved < 4; solved++)
            {
                // Each 60-second solve fills a whole level, so Level goes 2, 3, 4, 5 and
                // Experience returns to 0 every time.
                Solve(player, 60);
                Assert.Equal(solved + 2, player.Level);
                Assert.Equal(0, player.Experience);
                // Health rises from 2 to 3 and stays there, SpawnChance drops from 3 to 2 and
                // stays, and TimeRemaining goes from 600000 to 900000 and is held there.
                Assert.Equal(3, GameManager.Health);
                Assert.Equal(2, player.SpawnChance);
                Assert.Equal(difficulty[solved], GameOptions.DifficultyLevel);
                Assert.Equal(900000, GameManager.TimeRemaining);
            }
            // Arcade keeps the whole 4000 time bonus, so four solves of 256 + 4000 give 17024.
            Assert.Equal(4 * (256 + 4000), player.Score);
        }

        [Fact]
        public void AWrongEntryIsPenalisedOncePerCellAndInArcadeClearedForAPencil()
        {
            GameManager.PlayerClass player = GameState.Player(3, 3);
            player.Scroll.SelCol = player.Scroll.SelRow = 3;
            // v % 9 + 1 never equals v: 9 gives 1, and 4 gives 5.
            int wrong = player.Solution[3, 3].Value % 9 + 1;
            player.PlayerAnswers[3, 3] = wrong;
            GameManager.CheckEnteredWrong(ref player);
            // A second check of the same wrong cell adds no more penalty. Outside arcade the entry
            // stays and health is kept.
            GameManager.CheckEnteredWrong(ref player);
            Assert.Equal(wrong, player.PlayerAnswers[3, 3]);
            Assert.Equal(1, player.PenaltyScore);
            Assert.Equal(3, GameManager.Health);

            GameManager.winningType = (int)GameManager.WinningType.Arcade;
            player.PlayerAnswers[3, 3] = wrong;
            // In arcade the wrong entry is cleared and costs one health, 3 to 2. The cell was
            // already penalised, so PenaltyScore stays 1.
            GameManager.CheckEnteredWrong(ref player);
            Assert.Null(player.PlayerAnswers[3, 3]);
            Assert.Equal(2, GameManager.Health);
            Assert.Equal(1, player.PenaltyScore);

            player.PlayerAnswers[3, 3] = player.Solution[3, 3];
            // A right entry in arcade costs no health.
            GameManager.CheckEnteredWrong(ref player);
            Assert.Equal(2, GameManager.Health);
        }

        [Fact]
        public void OnlyAFullBoardIsCheckedAndOnlyTheRightOneIsSolved()
        {
            GameManager.PlayerClass player = GameState.Player(0, 0);
            // The bug is moved away from its spawn point so the test can see whether solving
            // resets it.
            player.BugSpawned = true;
            player.Bug.BugLoc = new Microsoft.Xna.Framework.Vector2(500, 500);
            // A board that isn't full passes CheckIfCorrect but not CheckSolved, and the bug is
            // left as it was.
            Assert.True(GameManager.CheckIfCorrect(ref player));
            Assert.False(GameManager.CheckSolved(ref player));
            Assert.True(player.BugSpawned);

            // Putting a wrong digit in the last gap gives a full board that fails both checks.
            player.PlayerAnswers[0, 0] = player.Solution[0, 0] % 9 + 1;
            Assert.False(GameManager.CheckIfCorrect(ref player));
            Assert.False(GameManager.CheckSolved(ref player));

            player.PlayerAnswers[0, 0] = player.Solution[0, 0];
            Assert.True(GameManager.CheckIfCorrect(ref player));
            // With the right digit both checks pass. Solving also removes the bug and puts it back
            // at spawnLoc.
            Assert.True(GameManager.CheckSolved(ref player));
            Assert.False(player.BugSpawned);
            Assert.Equal(player.Bug.spawnLoc, player.Bug.BugLoc);
        }

        /// <summary>
        /// Timed ends when the time reaches 0, not when health reaches 0. Arcade ends on either.
        /// First-to-N ends at PuzzlesNeededToWin, here 2, and not when time runs out. Co-op timed
        /// ends when time runs out. Freeplay doesn't end even with time and health at 0 and nine
        /// puzzles solved.
        /// </summary>
        [Theory]
        [InlineData(GameManager.WinningType.Timed, 0, 3, 0, true)]
        [InlineData(GameManager.WinningType.Timed, 1, 0, 0, false)]
        [InlineData(GameManager.WinningType.Arcade, 1, 0, 0, true)]
        [InlineData(GameManager.WinningType.Arcade, 0, 3, 0, true)]
        [InlineData(GameManager.WinningType.Arcade, 1, 1, 0, false)]
        [InlineData(GameManager.WinningType.FirstToN, 0, 3, 2, true)]
        [InlineData(GameManager.WinningType.FirstToN, 0, 3, 1, false)]
        [InlineData(GameManager.WinningType.CoOpTimed, 0, 3, 0, true)]
        [InlineData(GameManager.WinningType.Freeplay, 0, 0, 9, false)]
        public void TheGameEndsByItsWinType(GameManager.WinningType type, double timeRemaining, int health, int puzzles, bool over)
        {
            GameManager.winningType = (int)type;
            GameManager.TimeRemaining = timeRemaining;
            GameManager.Health = health;
            GameManager.PuzzlesNeededToWin = 2;
            GameManager.PlayerClass player = GameState.Player();
            player.PuzzleCount = puzzles;
            Assert.Equal(over, GameManager.CheckGameOver(ref player));
        }
    }
}
