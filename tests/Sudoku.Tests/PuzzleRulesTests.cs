/*
 * Unit checks of the puzzle code, run in-process: the solution generator, the generator that
 * blanks cells, and two solving strategies. The tests share static game settings, so the class
 * joins the "Game state" collection, whose tests xUnit runs one at a time. xUnit builds a new
 * instance per test, so the constructor's GameState.Reset() runs before each one. Grids are
 * int?[,], with null for an empty cell.
 */
using System.Collections.Generic;
using System.Linq;
using Sudoku.Helpers;
using Sudoku.Managers;
using Xunit;

namespace Sudoku.Tests
{
    [Collection("Game state")]
    public class PuzzleRulesTests
    {
        public PuzzleRulesTests() { GameState.Reset(); }

        /// <summary>
        /// Builds a full solution: GenerateSolution fills the grid's Solution through the ref
        /// argument.
        /// </summary>
        static GameManager.PuzzleClass Generated()
        {
            GameManager.PuzzleClass grid = new GameManager.PuzzleClass();
            new Solution().GenerateSolution(ref grid);
            return grid;
        }

        [Fact]
        public void GenerateSolutionGivesAValidGrid()
        {
            int?[,] grid = Generated().Solution;
            for (int i = 0; i < 9; i++)
            {
                // Each row, column and box, once sorted, must be exactly 1 to 9.
                Assert.Equal(Enumerable.Range(1, 9), Enumerable.Range(0, 9).Select(j => grid[i, j].Value).OrderBy(v => v));
                Assert.Equal(Enumerable.Range(1, 9), Enumerable.Range(0, 9).Select(j => grid[j, i].Value).OrderBy(v => v));
                // Box i covers rows i / 3 * 3 to +2 and columns i % 3 * 3 to +2. For example, i =
                // 4 and j = 5 give cell [4, 5].
                Assert.Equal(Enumerable.Range(1, 9), Enumerable.Range(0, 9).Select(j => grid[i / 3 * 3 + j / 3, i % 3 * 3 + j % 3].Value).OrderBy(v => v));
            }
        }

        [Fact]
        public void GeneratorBlanksMirroredPairsWithinTheDifficultysHolesAndKeepsTheGivens()
        {
            // The hole range is the X and Y of Difficulty[1].
            PuzzleGenerator generator = new PuzzleGenerator { minHoles = (int)GameOptions.Difficulty[1].X, maxHoles = (int)GameOptions.Difficulty[1].Y };
            for (int run = 0; run < 5; run++)
            {
                GameManager.PuzzleClass grid = Generated();
                // SearchTime is zeroed before each call so that every run starts from the same
                // value.
                GameManager.SearchTime = 0;
                Assert.True(generator.Generator(grid.Solution, ref grid.Puzzle));
                int holes = 0;
                for (int x = 0; x < 9; x++)
                    for (int y = 0; y < 9; y++)
                    {
                        // GetReverse gives the mirrored cell, and a hole in one cell must be
                        // matched by a hole in its mirror.
                        PuzzleGenerator.xy mirror = generator.GetReverse(x, y);
                        Assert.Equal(grid.Puzzle[x, y] == null, grid.Puzzle[mirror.X, mirror.Y] == null);
                        if (grid.Puzzle[x, y] == null)
                            holes++;
                        else
                            Assert.Equal(grid.Solution[x, y], grid.Puzzle[x, y]);
                    }
                // The lower bound is minHoles / 2, using integer division.
                Assert.InRange(holes, generator.minHoles / 2, generator.maxHoles);

                // The puzzle is cloned so the solver leaves grid.Puzzle as it is. Solving the copy
                // must give back the generator's own solution.
                int?[,] solved = (int?[,])grid.Puzzle.Clone();
                new StrategyMultipleChecks().Solve(solved);
                Assert.Equal(grid.Solution, solved);
            }
        }

        [Fact]
        public void StrategyMultipleChecksGuessesEveryDigitWhereTheForwardPassStops()
        {
            // The grid is written row by row, with '.' for a blank, and the parse below puts
            // character i at [i / 9, i % 9].
            const string puzzle = "625.....347..52..63..9...25.64123.79513.97862.975.83.11....9.5.938...21..562..93.";
            const string solution = "625781493479352186381946725864123579513497862297568341142839657938675214756214938";
            int?[,] givens = new int?[9, 9];
            for (int i = 0; i < 81; i++)
                givens[i / 9, i % 9] = puzzle[i] == '.' ? (int?)null : puzzle[i] - '0';
            // Each of nine seeds solves a fresh copy, and all of them must reach the same grid.
            for (int seed = 1; seed < 10; seed++)
            {
                int?[,] grid = (int?[,])givens.Clone();
                new StrategyMultipleChecks { InitSeed = seed }.Solve(grid);
                // Cast walks the 2D array row by row, giving the 81 digits in the same order as
                // the solution string.
                Assert.Equal(solution, string.Concat(grid.Cast<int?>()));
            }
        }

        [Fact]
        public void StrategyForwardFillsOnlySingleCandidateCells()
        {
            int?[,] solution = Generated().Solution;
            int?[,] grid = (int?[,])solution.Clone();
            // The three blanks lie in different rows, columns and boxes. Each is the only gap in
            // its row, so each has a single candidate.
            grid[0, 0] = grid[4, 4] = grid[8, 2] = null;
            Assert.True(new StrategyForward().Solve(grid));
            Assert.Equal(solution, grid);

            int?[,] empty = new int?[9, 9];
            // An empty grid has no single-candidate cell, so Solve returns false and writes
            // nothing.
            Assert.False(new StrategyForward().Solve(empty));
            Assert.All(empty.Cast<int?>(), Assert.Null);
        }
    }
}
