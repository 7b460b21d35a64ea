/*
 * Moves one animated bug sprite to an empty Sudoku cell, clears the player's answer there and
 * carries it off to the opposite edge of the screen. CheckSpawn uses the spawn timer and a random
 * roll to decide whether to start a run. SpawnBug picks the entry point, the exit point and the
 * target cell. BugUpdate runs each frame to animate, steer and end the run, and BugDraw renders
 * the bug. The player's BugSpawned, BugSpawnTime and Bug fields hold the state these methods
 * share.
 */
using System;

using Sudoku.Managers;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Sudoku.Helpers
{
    public class RenderBug
    {
        #region bugRender declarations
        /// <summary>
        /// Index of the current sprite-sheet frame, 0 to 3; BugDraw multiplies it by a quarter of
        /// the texture width to pick the source rectangle.
        /// </summary>
        int CurrentBugFrame;

        bool bugForward = true;

        /// <summary>
        /// Milliseconds since the last frame step; it is reset to zero on each step, so any time
        /// beyond 50 is dropped.
        /// </summary>
        double BugTime = 0;

        public Vector2 BugLoc = new Vector2(0, 0);
        public Vector2 FinalLoc = new Vector2(0, 0);
        public Vector2 spawnLoc = new Vector2(0, 0);
        public Vector2 target = new Vector2(0, 0);

        float BugRotation = 0f;

        /// <summary>
        /// Value taken from the snatched cell. At 0 nothing is drawn; an empty cell stores 10 so
        /// BugDraw still selects a source column.
        /// </summary>
        int GotNumber = 0;

        Random rnd = new Random();

        /// <summary>
        /// Starts true so BugUpdate does not try to snatch before the first spawn, while c and r
        /// are still null.
        /// </summary>
        public bool NumberSnatched = true;
        public bool ScaredOff = false;

        int? c = null;
        int? r = null;
        #endregion

        #region MyRegion

        public void BugUpdate(ref GameManager.PlayerClass player)
        {
            #region BugRender code
            BugTime += GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;

            // Steps the frame every 50 ms in a ping-pong cycle that runs 0,1,2,3,2,1,0,1 and so
            // on. On reaching 3 the direction flips and the backward block steps to 2 in the same
            // tick; on reaching 0 the frame steps to 1 and flips forward.
            if (BugTime > 50)
            {
                BugTime = 0;

                if (bugForward)
                {
                    if (CurrentBugFrame < 3)
                    {
                        CurrentBugFrame++;
                    }
                    else
                    {
                        bugForward = false;
                    }
                }

                if (!bugForward)
                {
                    if (CurrentBugFrame > 0)
                    {
                        CurrentBugFrame--;
                    }
                    else
                    {
                        CurrentBugFrame++;
                        bugForward = true;
                    }
                }
            }

            // A scared bug heads back to where it entered, and that point becomes the end of the
            // run, so the finish check below fires there.
            if (ScaredOff)
            {
                target = spawnLoc;
                FinalLoc = spawnLoc;
            }

            // Screen position of the player's selected cell, using the same 61/83 offsets and
            // 48-pixel pitch as the target in SpawnBug; for SelCol 2 the x is Location.X + 157.
            // Coming within 50 pixels of it scares the bug off.
            Vector2 check = new Vector2((int)player.Scroll.Location.X + 61 + (player.Scroll.SelCol * 48), (int)player.Scroll.Location.Y + 83 + (player.Scroll.SelRow * 48));

            if (Vector2.Distance(check, BugLoc) < 50)
            {
                ScaredOff = true;
            }

            var BugDirection = target - BugLoc;

            BugDirection.Normalize();

            // Speed is 0.4 pixels per millisecond, so a 16 ms frame moves the bug 6.4 pixels
            // whatever the frame rate.
            Vector2 velocity = BugDirection * (0.4f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds);

            BugLoc += velocity;

            // The snatch happens once, within 5 pixels of the cell, and only if the bug is neither
            // already carrying a number nor scared. The answer is kept for drawing, the cell is
            // cleared and the bug turns toward its exit.
            if (Vector2.Distance(BugLoc, target) < 5 && !NumberSnatched && !ScaredOff)
            {
                if (player.PlayerAnswers[c.Value, r.Value].HasValue)
                {
                    GotNumber = player.PlayerAnswers[c.Value, r.Value].Value;
                }
                else
                {
                    GotNumber = 10;
                }

                player.PlayerAnswers[c.Value, r.Value] = null;

                target = FinalLoc;
                NumberSnatched = true;
            }

            // Atan2(X, -Y) gives 0 when heading straight up the screen and π/2 when heading right,
            // so the rotation follows the heading clockwise from up.
            BugRotation = (float)Math.Atan2(BugDirection.X, -BugDirection.Y);

            // Reaching the end point ends the run: the spawn flag and spawn timer are cleared so
            // CheckSpawn starts a new wait, and player.Bug's flags are reset.
            if (Vector2.Distance(BugLoc, FinalLoc) < 5)
            {
                player.BugSpawned = false;
                player.Bug.ScaredOff = false;
                player.Bug.NumberSnatched = false;
                player.BugSpawnTime = 0;
            }
            #endregion
        }

        public void SpawnBug(bool Right, ref GameManager.PlayerClass player)
        {
            int from = 0;
            int toY = 0;
            int toX = 0;
            int randY = 0;

            // When Right is true the bug starts at x 1280 and exits at x 0; otherwise the reverse.
            // The entry and exit heights are drawn independently from 0 to 719.
            if (Right)
            {
                from = 1280;
                toY = rnd.Next(0, 720);
                toX = 0;
                randY = rnd.Next(0, 720);
            }
            else
            {
                from = 0;
                toY = rnd.Next(0, 720);
                toX = 1280;
                randY = rnd.Next(0, 720);
            }

            BugLoc.X = from;
            BugLoc.Y = toY;

            FinalLoc.X = toX;
            FinalLoc.Y = randY;

            spawnLoc.X = from;
            spawnLoc.Y = toY;

            // Draws random column and row indices from 0 to 8 until the puzzle holds null there,
            // so the target is never a given clue; any exception in the check is swallowed and the
            // loop tries again.
            while (true)
            {
                try
                {
                    c = rnd.Next(0, 9);
                    r = rnd.Next(0, 9);

                    if (player.Puzzle[c.Value, r.Value] == null)
                    {
                        break;
                    }
                }
                catch { }
            }

            // The target is the cell's screen position, computed with the same offsets as the
            // scare check in BugUpdate.
            target = new Vector2(player.Scroll.Location.X + 61 + (c.Value * 48), player.Scroll.Location.Y + 83 + (r.Value * 48));

            GameManager.audioManager.PlaySound("bugwalk");
        }

        public void CheckSpawn(ref GameManager.PlayerClass player)
        {
            // Rolls only once the wait has passed. rnd.Next(SpawnChance) returns 0 with a chance
            // of 1 in SpawnChance, so a value of 4 spawns 25% of the time. A failed roll resets
            // the timer for another full wait; a success leaves the timer for BugUpdate to reset
            // when the run ends.
            if (player.BugSpawnTime >= GameManager.BugRespawnTime)
            {
                int ChanceSpawn = rnd.Next(player.SpawnChance);

                if (ChanceSpawn == 0)
                {
                    player.BugSpawned = true;

                    int LR = rnd.Next(2);

                    if (LR == 1)
                    {
                        player.Bug.SpawnBug(true, ref player);
                    }
                    else
                    {
                        player.Bug.SpawnBug(false, ref player);
                    }

                    // Clearing both flags after SpawnBug lets the next BugUpdate head for the
                    // target and snatch.
                    player.Bug.NumberSnatched = false;
                    player.Bug.ScaredOff = false;
                }
                else
                {
                    player.BugSpawnTime = 0; //reset
                }
            }
        }

        public void BugDraw(ref Texture2D BugTexture, ref Texture2D Numbers, ref SpriteBatch spriteBatch)
        {
            // The sheet holds four frames side by side. The origin is the centre of a frame, so
            // BugLoc is the sprite's centre and the rotation turns about it.
            spriteBatch.Draw(BugTexture, 
                new Rectangle((int)BugLoc.X, (int)BugLoc.Y, BugTexture.Width >> 2, BugTexture.Height), 
                new Rectangle(CurrentBugFrame * (BugTexture.Width >> 2), 0, BugTexture.Width >> 2, BugTexture.Height),
                Color.White, BugRotation, new Vector2(BugTexture.Width >> 2 >> 1, BugTexture.Height >> 1), 
                SpriteEffects.None, 1.0f);

            if (NumberSnatched)
            {
                if (GotNumber != 0)
                {
                    Rectangle drawRect = new Rectangle((int)BugLoc.X, (int)BugLoc.Y, 48, 48);
                    // Number glyphs sit 49 pixels apart starting from 1: GotNumber 3 reads from x
                    // 98 and 10 reads from x 441. The glyph's top-left corner is placed at the
                    // bug's centre.
                    Rectangle sourceRect = new Rectangle((GotNumber - 1) * 49, 0, 49, 51);

                    spriteBatch.Draw(Numbers, drawRect, sourceRect, Color.White);
                }
            }
        }
        #endregion
    }
}
