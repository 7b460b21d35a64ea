/*
 * Base for the solvers, holding a shared random source, the seed that picks a digit order, and the
 * row, column and box test used to check a candidate digit.
 */
using System;

namespace Sudoku
{
    public abstract class SolverStrategy
    {
        
        protected static Random rnd = new Random();
        /// <summary>
        /// -1 means no fixed seed; StrategyMultipleChecks then draws one at random for each hole.
        /// </summary>
        protected int initSeed = -1;

        /// <summary>
        /// Abstract solver class which all Puzzle solvers use
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public abstract bool Solve(int?[,] grid);

        /// <summary>
        /// Contructor
        /// </summary>
        protected SolverStrategy() { }

        public int InitSeed
        {
            get { return initSeed; }
            set { initSeed = value; }
        }

        public static bool IsPossible(int?[,] grid, int x, int y, int v)
        {
            for (int i = 0; i < 9; i++)
            {
                if (grid[i, y] == v || grid[x, i] == v)
                    return false;
            }
            // Box origin; for example, x = 4, y = 7 checks first index 3 to 5 and second index 6
            // to 8. The cell itself is not skipped, so a v already at (x, y) gives false.
            int gridx = x / 3;
            int gridy = y / 3;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (grid[i + gridx * 3, j + gridy * 3] == v)
                        return false;
                }
            }
            return true;
        }
    }

}
