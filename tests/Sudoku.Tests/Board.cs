using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sudoku.Tests
{
    /// <summary>
    /// One board as `screen` draws it: digits from the sheet GameScreen/single_1-9_1, givens in
    /// black and entries in white, on 48-pixel cells from the scroll's corner plus (61, 83).
    /// Cells are [col, row], as the game keeps them.
    /// </summary>
    sealed class Board
    {
        static readonly Regex digit = new Regex(@"^draw GameScreen/single_1-9_1 dest (\d+),(\d+),48,48 src (\d+),0,49,51 color (\d+),\d+,\d+,255$");

        public readonly int?[,] Givens = new int?[9, 9];
        public readonly int?[,] Entries = new int?[9, 9];
        readonly string pad;
        int col, row;

        /// <summary>Reads the board whose scroll sits at x, y, and the cursor of the player whose
        /// lines start with pad and whose highlight is drawn with that texture.</summary>
        public Board(List<string> screen, int x, int y, string pad = "", string highlight = "GameScreen/highlight")
        {
            this.pad = pad;
            Match cursor = screen.Select(l => Regex.Match(l, "^draw " + highlight + @" dest (-?\d+),(-?\d+),96,96 ")).First(m => m.Success);
            col = (int.Parse(cursor.Groups[1].Value) - x - 38) / 48;
            row = (int.Parse(cursor.Groups[2].Value) - y - 60) / 48;
            foreach (Match m in screen.Select(l => digit.Match(l)).Where(m => m.Success))
            {
                int dx = int.Parse(m.Groups[1].Value) - x - 61, dy = int.Parse(m.Groups[2].Value) - y - 83;
                if (dx < 0 || dy < 0 || dx % 48 != 0 || dy % 48 != 0 || dx / 48 > 8 || dy / 48 > 8)
                    continue;
                (m.Groups[4].Value == "0" ? Givens : Entries)[dx / 48, dy / 48] = int.Parse(m.Groups[3].Value) / 49 + 1;
            }
        }

        public int Count { get { return Givens.Cast<int?>().Count(v => v.HasValue); } }

        /// <summary>The solution, found with the game's own solver.</summary>
        public int?[,] Solution()
        {
            int?[,] grid = (int?[,])Givens.Clone();
            new StrategyMultipleChecks().Solve(grid);
            return grid;
        }

        /// <summary>Lines that move the cursor the short way round (the D-pad wraps), open the
        /// cell, dial the digit from the one it opens with and write it.</summary>
        public IEnumerable<string> Write(int toCol, int toRow, int value)
        {
            List<string> lines = Move(toCol, toRow);
            lines.Add(pad + "A");
            int from = Entries[col, row] ?? 1;
            Steps(lines, value - from, "Up", "Down");
            lines.Add(pad + "A");
            Entries[col, row] = value;
            return lines;
        }

        public List<string> Move(int toCol, int toRow)
        {
            List<string> lines = new List<string>();
            Steps(lines, toCol - col, "Right", "Left");
            Steps(lines, toRow - row, "Down", "Up");
            col = toCol;
            row = toRow;
            return lines;
        }

        void Steps(List<string> lines, int delta, string forward, string back)
        {
            delta = ((delta % 9) + 9) % 9;
            lines.AddRange(Enumerable.Repeat(pad + (delta <= 4 ? forward : back), delta <= 4 ? delta : 9 - delta));
        }

        /// <summary>Lines that fill every open cell that does not already hold its solution.</summary>
        public IEnumerable<string> Fill(int?[,] solution)
        {
            List<string> lines = new List<string>();
            for (int r = 0; r < 9; r++)
                for (int c = 0; c < 9; c++)
                    if (Givens[c, r] == null && Entries[c, r] != solution[c, r])
                        lines.AddRange(Write(c, r, solution[c, r].Value));
            return lines;
        }
    }
}
