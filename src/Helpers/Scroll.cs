/*
 * Draws a player's Sudoku grid on an unrolling paper scroll and handles picking up, changing and
 * committing a number in the selected cell. Draw paints the paper cut to PaperBottom, then the
 * number being entered, the placed numbers, the selection highlight and the scroll roll, hiding
 * anything below the paper's edge so the grid appears as PaperBottom grows. The toggle methods
 * move the selected cell between browsing and editing on player.Scroll: while editing, the cell's
 * number is held in EnterNum and cleared from PlayerAnswers, and committing writes it back. The
 * CoOp variants keep selection on this player's scroll but read and write Player1's grid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sudoku.Managers;
using System.Timers;

namespace Sudoku.Helpers
{
    public class Scroll
    {
        public Vector2 Location;
        public int PaperBottom = 50; //The y-value where the paper texture ends (because it's not 720 high).
        public GameManager.PlayerClass player;

        public int FrameCount;
        public int CurrentFrame;
        public float AnimationTime;

        /// <summary>
        /// 48 is both the cell pitch and the drawn size of each number, while each number's source
        /// region is 49x51, so pieces are scaled down slightly.
        /// </summary>
        private const int ps = 48; // Piece size

        public bool IsAnimating = true;
        public bool IsOpening = true;

        public int SelCol;
        public int SelRow;

        // Pencil Marks
        public bool RowSelected;

        /// <summary>
        /// Number shown in the selected cell while RowSelected is true; a value n draws the pieces
        /// region starting at x=(n-1)*49, so it must be at least 1.
        /// </summary>
        public int EnterNum = 1;

        public int RowWidth;
        public int ColWidth;

        public Scroll(ref GameManager.PlayerClass _player)
        {
            player = _player;
        }

        public void Draw(ref SpriteBatch spriteBatch, ref Texture2D pieces, ref Texture2D scroll, ref Texture2D paper, ref Texture2D hl)
        {
            // Only the top PaperBottom pixels of the paper texture are copied, unscaled, so the
            // paper appears to unroll as PaperBottom rises; the height comes from player.Scroll
            // rather than this instance's field.
            spriteBatch.Draw(paper, new Rectangle((int)Location.X, (int)Location.Y, paper.Width, player.Scroll.PaperBottom), new Rectangle(0, 0, paper.Width, player.Scroll.PaperBottom), Color.White);

            // Ending here submits the paper first, so the numbers drawn in the next batch always
            // sit on top of it.
            spriteBatch.End();
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.SaveState);

            if (RowSelected)
            {
                int num = EnterNum;
                // Example: column 2, row 3 gives a cell at Location plus (157, 227), and EnterNum
                // 5 reads source x 196.
                var destination = new Rectangle((int)Location.X + 61 + SelCol * ps, (int)Location.Y + 83 + SelRow * ps, ps, ps);
                var source = new Rectangle((num - 1) * 49, 0, 49, 51);
                spriteBatch.Draw(pieces, destination, source, Color.White);
            }
            // Draw all placed pieces numbers
            for (var row = 0; row < 9; row++)
            {
                for (var col = 0; col < 9; col++)
                {
                    // A cell being edited was cleared by ToggleRowSelected, so only the EnterNum
                    // piece drawn above shows there.
                    if (player.PlayerAnswers[col, row] != null)
                    {
                        var number = player.PlayerAnswers[col, row];
                        var destination = new Rectangle((int)Location.X + 61 + col * ps, (int)Location.Y + 83 + row * ps, ps, ps);
                        var source = new Rectangle(((int)number - 1) * 49, 0, 49, 51);

                        // Don't allow text to be drawn past the end of the paper texture
                        if (destination.Bottom >= Location.Y + player.Scroll.PaperBottom + 25) continue;

                        // With PaperBottom 50, row 0's bottom is Location.Y+131, past the Y+75
                        // limit, so it is skipped; row r shows only once PaperBottom exceeds
                        // 106+48r. Given puzzle cells are drawn black and player entries white.
                        if (player.Puzzle[col, row] != null) spriteBatch.Draw(pieces, destination, source, Color.Black);
                        else spriteBatch.Draw(pieces, destination, source, Color.White);
                    }
                }
            }

            spriteBatch.End();
            // Immediate mode draws the highlight and then the roll in call order, so the roll
            // covers the cut edge of the paper.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            // Row 0's highlight appears once PaperBottom exceeds 68. The 96x96 square starts 24
            // pixels up and left of a point one pixel inside the cell, so it surrounds the
            // 48-pixel cell; source x 0 marks editing and 96 marks browsing.
            if (Location.Y + 93 + SelRow * ps < Location.Y + player.Scroll.PaperBottom + 25f) // Don't draw highlight past the y-value of the end of the paper
            {
                // Highlight
                if (RowSelected) spriteBatch.Draw(hl,
                    new Rectangle((int)Location.X + 62 + SelCol * ps - 24, (int)Location.Y + 84 + SelRow * ps - 24, 96, 96),
                    new Rectangle(0, 0, 96, 96), Color.White);
                else spriteBatch.Draw(hl, new Rectangle((int)Location.X + 62 + SelCol * ps - 24, (int)Location.Y + 84 + SelRow * ps - 24, 96, 96),
                    new Rectangle(96, 0, 96, 96), Color.White);
            }

            // The roll is placed 25 pixels above the paper's cut edge, so it follows PaperBottom
            // as it changes.
            spriteBatch.Draw(scroll, new Rectangle((int)Location.X, (int)Location.Y - 25 + PaperBottom, scroll.Width, scroll.Height), new Rectangle(0, 0, scroll.Width, scroll.Height), Color.White);
        }

        /// <summary>
        /// Draw special variant of regular Scroll.Draw() that shows for user right when they join CoOp mode.
        /// </summary>
        public void DrawCoOp(ref SpriteBatch spriteBatch, ref Texture2D pieces, ref Texture2D scroll, ref Texture2D paper, ref Texture2D hl)
        {
            if (RowSelected)
            {
                int num = EnterNum;
                var destination = new Rectangle((int)Location.X + 61 + SelCol * ps, (int)Location.Y + 83 + SelRow * ps, ps, ps);
                var source = new Rectangle((num - 1) * 49, 0, 49, 51);
                spriteBatch.Draw(pieces, destination, source, Color.White);
            }

            // Unlike Draw, the limit comes from Player1's scroll, so this overlay is clipped by
            // the grid it is drawn over; it draws no paper or placed numbers itself.
            if (Location.Y + 93 + SelRow * ps >= GameManager.Player1.Scroll.Location.Y + GameManager.Player1.Scroll.PaperBottom + 25f) return; // Don't draw highlight past the y-value of the end of the paper

            // Highlight
            if (RowSelected) spriteBatch.Draw(hl,
                new Rectangle((int)Location.X + 62 + SelCol * ps - 24, (int)Location.Y + 84 + SelRow * ps - 24, 96, 96),
                new Rectangle(0, 0, 96, 96), Color.White);
            else spriteBatch.Draw(hl, new Rectangle((int)Location.X + 62 + SelCol * ps - 24, (int)Location.Y + 84 + SelRow * ps - 24, 96, 96),
                new Rectangle(96, 0, 96, 96), Color.White);
        }

        /// <summary>
        /// Passing false cancels editing without writing EnterNum back, so a cell picked up for
        /// editing stays empty.
        /// </summary>
        public void ToggleRowSelected(bool KeepEnteredNumber)
        {
            if (!KeepEnteredNumber)
            {
                player.Scroll.RowSelected = false;
            }
            else if (!player.Scroll.RowSelected)
            {
                // Given puzzle cells cannot enter editing.
                if (player.Puzzle[player.Scroll.SelCol, player.Scroll.SelRow] != null)
                {
                    player.Scroll.RowSelected = false;
                }
                else
                {
                    player.Scroll.RowSelected = true;
                    if (player.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] == null)
                    {
                        player.Scroll.EnterNum = 1;
                    }
                    else
                    {
                        // The existing answer moves into EnterNum and is cleared, so Draw shows
                        // only the piece being edited.
                        player.Scroll.EnterNum = (int)player.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow];
                        player.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] = null;
                    }
                }
            }
            else
            {
                // Commits the edited number to the cell and returns to browsing.
                player.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] = player.Scroll.EnterNum;
                player.Scroll.RowSelected = false;
            }
        }

        /// <summary>
        /// Toggles row selected with the player in mind and displays pencil mark (for CoOp/Player 2)
        /// </summary>
        public void ToggleRowSelectedCoOp(bool KeepEnteredNumber)
        {
            if (!KeepEnteredNumber)
            {
                player.Scroll.RowSelected = false;
            }
            else if (!player.Scroll.RowSelected)
            {
                // Same flow as ToggleRowSelected, but the given cells and answers checked and
                // changed are Player1's, so both players edit one grid while each keeps its own
                // selection and EnterNum.
                if (GameManager.Player1.Puzzle[player.Scroll.SelCol, player.Scroll.SelRow] != null)
                {
                    player.Scroll.RowSelected = false;
                }
                else
                {
                    player.Scroll.RowSelected = true;
                    if (GameManager.Player1.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] == null)
                    {
                        player.Scroll.EnterNum = 1;
                    }
                    else
                    {
                        player.Scroll.EnterNum = (int)GameManager.Player1.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow];
                        GameManager.Player1.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] = null;
                    }
                }
            }
            else
            {
                GameManager.Player1.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] = player.Scroll.EnterNum;
                player.Scroll.RowSelected = false;
            }
        }
    }
}
