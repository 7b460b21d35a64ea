/*
 * Generates Sudoku grids on background threads, one per player. Whenever its player's queue holds
 * fewer than PuzzleQueueCount puzzles, WorkerThread builds a full solution with
 * Solution.GenerateSolution. It then asks the player's PuzzleGenerator to cut holes within the
 * current difficulty's range and appends the result under a lock on the queue. Solution fills the
 * grid one 3x3 box at a time in random order. GenQuarter fills a box, IsPossible checks each digit
 * against its row, column and box, and a filled box is undone when another cannot be completed.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
using Microsoft.Xna.Framework.Input;

namespace Sudoku.Managers
{
    public class WorkerThread
    {
        /// <summary>
        /// The thread's name, set by GameManager, decides which player it serves, and the player
        /// object is re-read from the static field on every pass. Affinity 3 or 4 pins the two
        /// threads to different hardware threads.
        /// </summary>
        public void CreatePuzzleThread()
        {
            GameManager.PlayerClass player;
            if (System.Threading.Thread.CurrentThread.Name == GameManager.Player1.playerIndex.ToString())
            {
                player = GameManager.Player1;
                Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });
            }
            else
            {
                player = GameManager.Player2;
                Thread.CurrentThread.SetProcessorAffinity(new int[] { 4 });
            }
            while (player.ThreadRunning)
            {
                if (System.Threading.Thread.CurrentThread.Name == GameManager.Player1.playerIndex.ToString())
                    player = GameManager.Player1;
                else
                    player = GameManager.Player2;
                if (player.PuzzleQueue.Count < GameManager.PuzzleQueueCount)
                {
                    GameManager.PuzzleClass newPuzzle = new GameManager.PuzzleClass();
                    // The difficulty is read when each puzzle is made, so a rise in
                    // DifficultyLevel affects only puzzles generated afterwards.
                    newPuzzle.QueuedPuzzleDifficulty = Sudoku.Helpers.GameOptions.DifficultyLevel;
                    player.SolutionGen = new Solution();
                    player.SolutionGen.GenerateSolution(ref newPuzzle);
                    player.PuzzleGen.minHoles = (int)Sudoku.Helpers.GameOptions.Difficulty[newPuzzle.QueuedPuzzleDifficulty].X;
                    player.PuzzleGen.maxHoles = (int)Sudoku.Helpers.GameOptions.Difficulty[newPuzzle.QueuedPuzzleDifficulty].Y;
                    // A solution the generator rejects is replaced with a new one until generation
                    // succeeds.
                    while (!player.PuzzleGen.Generator(newPuzzle.Solution, ref newPuzzle.Puzzle))
                    {
                        player.SolutionGen.GenerateSolution(ref newPuzzle);
                    }
                    try
                    {
                        lock (player.PuzzleQueue)
                            player.PuzzleQueue.Add(newPuzzle);
                    }
                    catch
                    {
                    }

                    if (System.Threading.Thread.CurrentThread.Name == GameManager.Player1.playerIndex.ToString())
                        GameManager.Player1 = player;
                    else
                        GameManager.Player2 = player;
                }
            }
        }
    }

    public class Solution
    {
        private readonly Random quarterRandom = new Random();

        /// <summary>
        /// In GenerateSolution, x and y are box coordinates from 0 to 2. HoleCompare orders holes
        /// by nbSol in ascending order, in the shape of a Comparison delegate.
        /// </summary>
        public class Hole
        {
            public int x;
            public int y;
            public int nbSol;

            public static int HoleCompare(Hole a, Hole b)
            {
                if (a.nbSol > b.nbSol)
                {
                    return 1;
                }
                if (a.nbSol < b.nbSol)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Clears both grids, then fills the boxes in random order with up to ten GenQuarter tries
        /// each. After ten failures, the box returns to the pending list together with a randomly
        /// chosen filled box, which is cleared. Boxes in quarters are always filled and pending
        /// ones empty, because GenQuarter empties a box it cannot finish. So quarters is never
        /// empty when a failure needs one: when no box is filled, the grid is empty and the next
        /// box always succeeds.
        /// </summary>
        public void GenerateSolution(ref GameManager.PuzzleClass player)
        {

            player.Solution = new int?[9, 9];
            for (int i = 0; i < 9; ++i)
            {
                for (int j = 0; j < 9; ++j)
                {
                    player.Solution[i, j] = null;
                }
            }
            player.Puzzle = new int?[9, 9];
            for (int i = 0; i < 9; ++i)
            {
                for (int j = 0; j < 9; ++j)
                {
                    player.Puzzle[i, j] = null;
                }
            }
            //0 - Create several 3x3 squares and solve quarters
            Random rand = new Random();
            List<Hole> holes = new List<Hole>();
            for (int x = 0; x < 3; ++x)
            {
                for (int y = 0; y < 3; ++y)
                {
                    Hole h = new Hole();
                    h.x = x;
                    h.y = y;
                    holes.Add(h);
                }
            }
            List<Hole> quarters = new List<Hole>();
            while (holes.Count > 0)
            {
                int a = rand.Next(0, holes.Count);
                Hole h = holes[a];
                holes.RemoveAt(a);
                bool genSuccess = false;
                for (int i = 0; i < 10; ++i)
                {
                    if (GenQuarter(player.Solution, h.x, h.y))
                    {
                        genSuccess = true;
                        break;
                    }
                }

                if (genSuccess)
                {
                    quarters.Add(h);
                }
                else
                {
                    holes.Add(h);
                    a = rand.Next(0, quarters.Count);
                    h = quarters[a];
                    quarters.RemoveAt(a);
                    holes.Add(h);
                    for (int i = 0; i < 3; ++i)
                    {
                        for (int j = 0; j < 3; ++j)
                        {
                            player.Solution[i + (h.x * 3), j + (h.y * 3)] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// a and b arrive as box coordinates and are scaled to the box's top-left cell. nb holds
        /// the digits 1 to 9 not yet used in the box. Each cell tries them from a random start,
        /// wrapping around, so with 6 left and start 4 the order is indices 4, 5, 0, 1, 2, 3.
        /// </summary>
        public bool GenQuarter(int?[,] solution, int a, int b)
        {
            // One Random for all calls, so the retries draw new values instead of repeating the
            // sequence of a clock seed taken in the same tick.
            Random rand = quarterRandom;
            a = a * 3;
            b = b * 3;
            List<int> nb = new List<int>(9);
            for (int i = 0; i < 9; ++i)
                nb.Add(i + 1);
            for (int i = 0; i < 3; ++i)
            {
                for (int j = 0; j < 3; ++j)
                {
                    int start = rand.Next(0, nb.Count);
                    bool founded = false;
                    for (int k = 0; k < nb.Count; ++k)
                    {
                        int nb1 = nb[(start + k) % nb.Count];
                        if (IsPossible(solution, i + a, j + b, nb1))
                        {
                            solution[i + a, j + b] = nb1;
                            nb.Remove(nb1);
                            founded = true;
                            break;
                        }
                    }
                    // A dead end empties the whole box, so the caller can retry it from scratch.
                    if (!founded)
                    {

                        for (int x = 0; x < 3; ++x)
                        {
                            for (int y = 0; y < 3; ++y)
                            {
                                solution[x + a, y + b] = null;
                            }
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Null cells never equal v, so only placed digits block. The cell itself is not skipped,
        /// which works because GenQuarter tests only empty cells.
        /// </summary>
        public bool IsPossible(int?[,] grid, int x, int y, int v)
        {
            for (int i = 0; i < 9; i++)
            {
                // test for the row and the column
                if (grid[i, y] == v || grid[x, i] == v)
                {
                    return false;
                }
            }

            // test for the case
            int x_b = x / 3;
            int y_b = y / 3;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (grid[i + x_b * 3, j + y_b * 3] == v)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
