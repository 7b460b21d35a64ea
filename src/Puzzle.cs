using System;
using System.Collections.Generic;

namespace Sudoku
{
    public class Puzzle
    {
        public int[,] solved2;
        public int[,] puzzle;

        private readonly Random quarterRandom = new Random();

        public Puzzle()
        {
        }

        /// <summary>
        /// Builds a complete 9x9 solution in solved2 block by block, taking the unsolved 3x3 blocks
        /// in random order. puzzle is only reset to zeros here.
        /// </summary>
        public void GenerateSolution()
        {
            solved2 = new int[9, 9];
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    solved2[i, j] = 0;
                }
            }
            puzzle = new int[9, 9];
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    puzzle[i, j] = 0;
                }
            }
            Random rand = new Random();
            List<Hole> holeList = new List<Hole>();
            // create list of 3x3 grids, not yet solved
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Hole myHole = new Hole();
                    myHole.x = i;
                    myHole.y = j;
                    holeList.Add(myHole);
                }
            }
            // now create another list of 3x3 holes, which have been solved.
            // This list will be empty at the beginning.
            List<Hole> solvedHoles = new List<Hole>();
            // Ends only when all nine blocks are in solvedHoles. A block that fails ten attempts
            // goes back into the unsolved list, and one already solved block is also cleared and
            // returned, loosening the constraints on the next try.
            while (holeList.Count > 0)
            {
                int j2 = rand.Next(0, holeList.Count);
                Hole h = holeList[j2];
                // Remove the item from the list of all unsolved holes
                holeList.RemoveAt(j2);
                // We're going to try to solve this hole up to
                // 10 times. Without backtracking, the first solution attempt may fail.
                bool solved = false;
                // Each attempt draws new random values, so a block that failed once may still
                // succeed against the same neighbours.
                for (int trials = 0; trials < 10; trials++)
                {
                    if (GenQuarter(solved2, h.x, h.y))
                    {
                        solved = true;
                        break;
                    }
                }
                if (solved)
                {
                    // Put it in the solved list.
                    solvedHoles.Add(h);
                }
                else
                {
                    // put that unsolvable hole back in the unsolved list.
                    holeList.Add(h);

                    // and clear a previously solved hole at random
                    j2 = rand.Next(0, solvedHoles.Count);
                    h = solvedHoles[j2];
                    solvedHoles.RemoveAt(j2);
                    holeList.Add(h);
                    // The block is zeroed in the grid so that the remaining blocks no longer see
                    // its values in IsPossible.
                    for (int x = 0; x < 3; x++)
                    {
                        for (int y = 0; y < 3; y++)
                        {
                            solved2[x + h.x * 3, y + h.y * 3] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the 3x3 block whose block coordinates are (a, b), each 0 to 2, writing straight
        /// into solution. Returns true once all nine cells hold distinct values that fit the rules
        /// against whatever is already in the grid. On failure the whole block is set back to 0, so
        /// a retry or a later undo always starts from an empty block.
        /// </summary>
        public bool GenQuarter(int[,] solution, int a, int b)
        {
            // This uses the shared field rather than a new Random on every call, so repeated
            // attempts draw from one sequence instead of reseeding each time.
            Random rand = quarterRandom;
            a *= 3;
            b *= 3;
            List<int> availableNumList = new List<int>(9);
            // Add numbers 1-9 to a list of available numbers.
            for (int i = 0; i < 9; i++)
            {
                availableNumList.Add(i + 1);
            }
            // solve a 3x3 grid
            for (int x = 0; x < 3; x++)
            {
                for (int y = 0; y < 3; y++)
                {
                    // pick an available number
                    // iterate thru those numbers in 
                    // a random order
                    int currentNum = rand.Next(0, availableNumList.Count);
                    bool foundOne = false;
                    for (int n = 0; n < availableNumList.Count; n++)
                    {
                        int vv = availableNumList[(currentNum + n) % availableNumList.Count];

                        // if that num is acceptable for that cell
                        if (IsPossible(solution, x + a, y + b, vv))
                        {
                            // put that number in the cell
                            solution[x + a, y + b] = vv;
                            // and remove it from the list of available numbers
                            availableNumList.Remove(vv);
                            foundOne = true;
                            // and break out of the loop picking numbers.
                            break;
                        }
                    }
                    // This quarter of the grid can NOT be solved in a way
                    // that satisfies the sudoku rules. The values in the grid must be
                    // purged, and the quarter of the grid returned to its unsolved state.
                    // This function will then return false indicating that the quarter could not be solved.
                    if (!foundOne)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                solution[i + a, j + b] = 0;
                            }
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns whether v can go at (x, y): it must not already appear in row x, column y, or
        /// the 3x3 block containing the cell. Empty cells hold 0 and candidates are 1 to 9, so
        /// empty cells never block a value. The cell itself is not skipped, so it should be 0 when
        /// tested.
        /// </summary>
        public bool IsPossible(int[,] grid, int x, int y, int v)
        {
            for (int i = 0; i < 9; i++)
            {
                // make sure that a cell by that same name
                // doesn't exist vertically or horizontally
                if (grid[i, y] == v || grid[x, i] == v)
                {
                    return false;
                }
            }

            int gridxloc = x / 3;
            int gridyloc = y / 3;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // make sure that a cell by that same
                    // name doesn't exist in the current 3x3 grid.
                    if (grid[i + gridxloc * 3, j + gridyloc * 3] == v)
                    {
                        return false;
                    }
                }
            }
            // If all of those tests pass, then
            // the number provided (v) can legitimately be placed in the
            // specified grid position (x,y)
            return true;
        }

        /// <summary>
        /// Block coordinates (0 to 2) of one 3x3 block, plus a count that is used only for
        /// ordering.
        /// </summary>
        public class Hole
        {
            public int x;
            public int y;
            public int nbSol;

            /// <summary>
            /// Comparison that orders holes by nbSol, lowest first. It can be passed to
            /// List&lt;Hole&gt;.Sort.
            /// </summary>
            public static int HoleCompare(Hole a, Hole b)
            {
                if (a.nbSol > b.nbSol)
                {
                    return 1;
                }
                else if (a.nbSol < b.nbSol)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
