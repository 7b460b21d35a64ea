/*
 * Solves by filling forced cells first, then guessing digits in holes ordered by
 * Puzzle.Hole.HoleCompare, keeping a guess when it lets StrategyForward fill further cells. The
 * seed chooses the order in which digits are tried, so different seeds can yield different grids.
 */
using System.Collections.Generic;

namespace Sudoku
{
    public class StrategyMultipleChecks : SolverStrategy
    {
        /// <summary>
        /// Solvers the grid based on multiple cleck methodology
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public override bool Solve(int?[,] grid)
        {
            bool hasSolution = false;
            
            StrategyForward strategyForward = new StrategyForward();
            strategyForward.Solve(grid);
            List<Puzzle.Hole> holes = new List<Puzzle.Hole>();
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (grid[i, j] == null)
                    {
                        // Counts candidates only up to two, which is what each hole records for
                        // the ordering.
                        int nb = 0;
                        for (int k = 1; k < 10 && nb < 2; k++)
                        {
                            if (IsPossible(grid, i, j, k))
                                nb += 1;
                        }
                        Puzzle.Hole h = new Puzzle.Hole();
                        h.x = i;
                        h.y = j;
                        h.nbSol = nb;
                        holes.Add(h);
                    }
                }
            }
            holes.Sort(new System.Comparison<Puzzle.Hole>(Puzzle.Hole.HoleCompare));
            foreach (Puzzle.Hole h in holes)
            {
                // Cells filled by earlier guesses and forward passes are skipped.
                if (grid[h.x, h.y] == null)
                {
                    int seedval = initSeed;
                    // With a fixed seed every hole tries digits in the same rotated order. Seed 9
                    // gives the same order as seed 0, since (k + 9) % 9 equals k % 9.
                    if (initSeed == -1)
                        seedval = rnd.Next(0, 9);
                    // k runs from 1 to 9, so all 9 digits are tried. For example, seed 0 tries 2
                    // to 9, then 1.
                    for (int k = 1; k < 10; k++)
                    {
                        if (IsPossible(grid, h.x, h.y, (k + seedval) % 9 + 1))
                        {
                            grid[h.x, h.y] = (k + seedval) % 9 + 1;
                            // When the forward pass fills nothing it changed nothing else, so
                            // clearing this cell alone restores the grid. When it fills cells they
                            // stay, and the remaining digits are not tried.
                            if (strategyForward.Solve(grid))
                            {
                                hasSolution = true;
                                break;
                            }
                            else
                                grid[h.x, h.y] = null;
                        }
                    }
                }
            }
            // True if any guess led to forward progress, which doesn't by itself mean the grid is
            // full.
            return hasSolution;
        }
    }
}
