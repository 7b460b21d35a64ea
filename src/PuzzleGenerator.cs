/*
 * Builds a puzzle from a full solution grid by clearing cells in mirrored pairs. A pair stays
 * empty only while a solver, run with each of nine digit orders, still recovers the original
 * solution. Generator copies the solution into the caller's grid, then picks random cells, with
 * GetReverse giving each cell's partner. After each removal it copies the puzzle into a scratch
 * grid, solves it, and compares the result with Resolved. The solver type is created by reflection
 * from solverUsed, and the shared GameManager.SearchTime limit can end generation with false.
 */
using System;
using Sudoku.Managers;


namespace Sudoku
{
    public class PuzzleGenerator
    {
        /// <summary>
        /// Plain mutable cell coordinate; both fields start at 0.
        /// </summary>
        public class xy
        {
            public int X;
            public int Y;

            public xy() { }
        }

        /// <summary>
        /// The solver that will be used in this puzzle when removing Numbbers in the solutions
        /// </summary>
        private SolverStrategy solver;

        public int minHoles = 20;
        public int maxHoles = 30;


        /// <summary>
        /// Must name a SolverStrategy subclass with a public parameterless constructor, since
        /// Generator creates it with Activator.CreateInstance and casts it.
        /// </summary>
        protected Type solverUsed = typeof(StrategyMultipleChecks);
        
        /// <summary>
        /// The still used to generate random numbers
        /// </summary>
        static protected Random rnd = new Random();
        
        /// <summary>
        /// Constructor
        /// </summary>
        public PuzzleGenerator() {}

        /// <summary>
        /// Check to see if the solution is resolved within the puzzle
        /// </summary>
        /// <param name="solution"></param>
        /// <param name="grid"></param>
        /// <returns></returns>
        protected bool Resolved(int?[,] solution, int?[,] grid)
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Nullable comparison: an empty cell only equals an empty cell, so a grid with
                    // holes left never matches a full solution.
                    if (grid[i, j] != solution[i, j])//grid != solution
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes a copy of the 2d array int and sets it to the new array int
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        /// <returns></returns>
        public int?[,] CopyPuzzle(int?[,] src, int?[,] dst)
        {
            // dst must already be a 9 by 9 array; it is filled in place and returned.
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    dst[i, j] = src[i, j]; //dst = src
                }
            }
            return dst;
        }

        /// <summary>
        /// Generates the puzzle by randomly removing numbers from a known set
        /// </summary>
        /// <param name="solution"></param>
        /// <param name="puzzle"></param>
        /// <returns></returns>
        public bool Generator(int?[,] solution, ref int?[,] puzzle)
        {

            int?[,] tempSolution = new int?[9, 9];

            solver = (SolverStrategy)Activator.CreateInstance(solverUsed);
            puzzle = CopyPuzzle(solution, puzzle);

            

            // Random.Next excludes the upper bound, so with the defaults this is 20 to 29. Then
            // nbHole>>1 pairs are removed: 25 gives 12 pairs, up to 24 cells.
            int nbHole = rnd.Next(minHoles, maxHoles);
            int i = 0;
            while (i < nbHole>>1)
            {
                int x, y;
                xy RevXY = new xy();
                do
                {
                    // Each coordinate is drawn from 0 to 7, so cells at index 8 are reached only
                    // as a mirror partner. The loop redraws while both the cell and its partner
                    // are already empty.
                    x = rnd.Next(0, 8);
                    y = rnd.Next(0, 8);

                    RevXY = GetReverse(x, y);
                    if (puzzle[x,y] == null && puzzle[RevXY.X, RevXY.Y] != null)
                    {
                        RevXY = GetReverse(x, y);
                        System.Console.WriteLine("Test");
                    }
                } while (puzzle[x, y] == null && puzzle[RevXY.X, RevXY.Y] == null);
                
                // A centre-block cell is its own partner, so such a removal clears only one cell.
                puzzle[x, y] = null;
                puzzle[RevXY.X, RevXY.Y] = null;
                bool nbSol = true;

                // Stops at the first seed whose solve doesn't reproduce the solution. Seeds 1 to 9
                // give the solver different digit orders at each hole.
                for (int seed = 1; seed < 10 && nbSol != false; seed++)
                {
                    tempSolution = CopyPuzzle(puzzle, tempSolution);
                    solver.InitSeed = seed;
                    solver.Solve(tempSolution);
                    // Past 2000 the limit is reset and generation gives up, leaving puzzle partly
                    // cleared.
                    if (GameManager.SearchTime > 2000)
                    {
                        GameManager.SearchTime = 0;
                        return false;
                    }
                    nbSol = Resolved(solution, tempSolution);
                    
                    if (i == nbHole>>1)
                    {
                        if (nbSol)
                        {
                            tempSolution = CopyPuzzle(puzzle, tempSolution);
                            solver.Solve(tempSolution);
                            if (Resolved(solution, tempSolution))
                            {
                                nbSol = false;
                                break;
                            }
                        }
                    }
                }
                // A failed pair gets its solution digits back and doesn't count toward nbHole>>1,
                // so the loop runs until enough pairs pass.
                if (!nbSol)
                {
                    puzzle[x, y] = solution[x, y];
                    puzzle[RevXY.X, RevXY.Y] = solution[RevXY.X, RevXY.Y];
                }
                else
                    i++;

            }
            
            return true;
        }

        /// <summary>
        /// Maps a cell to its partner by 3 by 3 block. Corner blocks reflect through the centre,
        /// (0,0) to (8,8); top and bottom middle blocks flip only y, (4,1) to (4,7); left and right
        /// middle blocks flip only x, (1,4) to (7,4). The centre block maps each cell to itself,
        /// and an x outside 0 to 8 gives (0,0).
        /// </summary>
        public xy GetReverse(int x, int y)
        {
            xy ReversePoint = new xy();
            //quad 1 
            if (x >= 0 && x <= 2 && y <= 2)
            {
                ReversePoint.X = 8 - x;
                ReversePoint.Y = 8 - y;
                return ReversePoint;
            }
            if (x >= 3 && x <= 5 && y <= 2)
            {

                ReversePoint.X = x;
                ReversePoint.Y = 8 - y;
                return ReversePoint;
            }
            if (x >= 6 && x <= 8 && y <= 2)
            {
                ReversePoint.X = 8 - x;
                ReversePoint.Y = 8 - y;
                return ReversePoint;
            }
            //quad 4
            if (x >= 3 && x <= 5 && y >= 3 && y <= 5)
            {
                ReversePoint.X = x;
                ReversePoint.Y = y;
                return ReversePoint;
            }
            if (x >= 0 && x <= 2 && y >= 3 && y <= 5)
            {
                ReversePoint.X = 8 - x;
                ReversePoint.Y = y;
                return ReversePoint;
            }
            if (x >= 6 && x <= 8 && y >= 3 && y <= 5)
            {
                ReversePoint.X = 8 - x;
                ReversePoint.Y = y;
                return ReversePoint;
            }
            //quad 7
            if (x >= 0 && x <= 2 && y >= 6)
            {
                ReversePoint.X = 8 - x;
                ReversePoint.Y = 8 - y;
                return ReversePoint;
            }
            if (x >= 3 && x <= 5 && y >= 6)
            {
                ReversePoint.X = x;
                ReversePoint.Y = 8 - y;
                return ReversePoint;
            }
            if (x >= 6 && x <= 8 && y >= 6)
            {
                ReversePoint.X = 8 - x;
                ReversePoint.Y = 8 - y;
                return ReversePoint;
            }
            return ReversePoint;

        }



    }

}
