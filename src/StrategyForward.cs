/*
 * Fills every empty cell that has exactly one allowed digit, repeating full passes until a pass
 * fills nothing.
 */
namespace Sudoku
{
    public class StrategyForward : SolverStrategy
    {
        /// <summary>
        /// Solvers array grid
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public override bool Solve(int?[,] grid)
        {
            bool isResolved = false;
            bool tempBool = true;
            // Each fill can leave other cells with a single candidate, so passes repeat.
            while (tempBool)
            {
                tempBool = false;
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < 9; j++)
                    {
                        if (!grid[i, j].HasValue)
                        {
                            int val = -1;
                            int nb = 0;
                            // Counting stops at two, since only a single candidate matters; a cell
                            // with none stays empty.
                            for (int k = 1; k < 10 && nb < 2; k++)
                            {
                                if (IsPossible(grid, i, j, k))
                                {
                                    val = k;
                                    nb += 1;
                                }
                            }
                            if (nb == 1)
                            {
                                grid[i, j] = val;
                                tempBool = true;
                                isResolved = true;
                            }
                        }
                    }
                }
            }
            // True when at least one cell was filled, not when the grid is complete; a grid with
            // nothing to fill returns false.
            return isResolved;
        }
    }
}
