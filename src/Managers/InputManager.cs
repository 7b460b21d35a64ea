/*
 * Polls all four gamepads and the keyboard once per frame and keeps the previous frame's copy, so
 * a button counts as pressed only on the frame it goes from released to pressed. Each frame, call
 * BeginInputProcessing first, then the query or ProcessScroll methods, then EndInputProcessing;
 * calling them in another order hides or repeats presses. ProcessScrollInput and
 * ProcessScrollInputCoOp use those presses and the left stick to move a player's cursor over a 9
 * by 9 grid or cycle the digit being entered, and they call GameManager checks when an entry is
 * committed. SetGamerProfiles binds controller indexes to the shared GameManager.Player1 and
 * Player2 records.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Sudoku.Managers;

using Sudoku.Helpers;

namespace Sudoku.Managers
{
    /// <summary>
    /// Owns two InputState snapshots, currentState for this frame and lastState for the previous
    /// one; every Is*Pressed method except IsLeftThumbPressed compares the same control in both.
    /// </summary>
    public class InputManager
    {

        public InputState currentState;
        public InputState lastState;
        public KeyboardState kcurrentState;
        public KeyboardState klastState;
        public KeyboardState kcurrentState2;
        public KeyboardState klastState2;

        /// <summary>
        /// Both snapshots start as four default GamePadState values, whose buttons read as
        /// released, so a button already held when the first frame is polled is reported as a fresh
        /// press.
        /// </summary>
        public InputManager()
        {
            currentState = new InputState();
            lastState = new InputState();
        }

        /// <summary>
        /// Must run before any query in the frame, or the queries compare two stale snapshots.
        /// </summary>
        public void BeginInputProcessing()
        {
            currentState.GetInput();
        }

        /// <summary>
        /// Must run after every query in the frame; if it ran first, current and last would be
        /// equal and no press would ever be detected.
        /// </summary>
        public void EndInputProcessing()
        {
            lastState.CopyInput(currentState);
        }

        /// <summary>
        /// Level check, not edge check: it returns true on every frame either left stick axis is
        /// nonzero, so callers rate-limit stick movement with their own delay counters. It reports
        /// true for whatever nonzero value GamePad.GetState returns.
        /// </summary>
        public bool IsLeftThumbPressed(int player)
        {
            GamePadThumbSticks tsCurrent = currentState.padState[player].ThumbSticks;

            if(tsCurrent.Left.X != 0)
            {
                return true;
            }
            else if(currentState.padState[player].ThumbSticks.Left.Y != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True only on the frame Back changes from released to pressed; if it is held for ten
        /// frames, only the first returns true. player must be 0 to 3, the size of padState.
        /// </summary>
        public bool IsBackButtonPressed(int player)
        {
            GamePadButtons bCurrent = currentState.padState[player].Buttons;

            if (bCurrent.Back == ButtonState.Pressed)
            {
                return (lastState.padState[player].Buttons.Back == ButtonState.Released);
            }
            return false;
        }
        public bool IsStartButtonPressed(int player)
        {
            GamePadButtons bCurrent = currentState.padState[player].Buttons;

            if (bCurrent.Start == ButtonState.Pressed)
            {
                return (lastState.padState[player].Buttons.Start == ButtonState.Released);
            }
            return false;
        }
        /// <summary>
        /// Triggers are analog, so any nonzero value counts as pressed, and the press fires only if
        /// the previous frame read exactly 0. A trigger resting slightly above 0 will not fire
        /// again until it returns fully to 0.
        /// </summary>
        public bool IsRTriggerButtonPressed(int player)
        {
            GamePadTriggers tPresent = currentState.padState[player].Triggers;

            if(tPresent.Right != 0)
            {
                return (lastState.padState[player].Triggers.Right == 0);
            }
            return false;
        }
        public bool IsLTriggerButtonPressed(int player)
        {
            GamePadTriggers tPresent = currentState.padState[player].Triggers;

            if (tPresent.Left != 0)
            {
                return (lastState.padState[player].Triggers.Left == 0);
            }
            return false;
        }
        /// <summary>
        /// Same released-to-pressed edge check as IsBackButtonPressed, applied to X; the A, B and Y
        /// methods below follow the same pattern.
        /// </summary>
        public bool IsXButtonPressed(int player)
        {
            GamePadButtons bCurrent = currentState.padState[player].Buttons;

            if (bCurrent.X == ButtonState.Pressed)
            {
                return (lastState.padState[player].Buttons.X == ButtonState.Released);
            }
            return false;
        }
        public bool IsYButtonPressed(int player)
        {
            GamePadButtons bCurrent = currentState.padState[player].Buttons;
            
            if (bCurrent.Y == ButtonState.Pressed)
            {
                return (lastState.padState[player].Buttons.Y == ButtonState.Released);
            }
            return false;
        }
        public bool IsAButtonPressed(int player)
        {
            GamePadButtons bCurrent = currentState.padState[player].Buttons;
            
            if (bCurrent.A == ButtonState.Pressed)
            {
                return (lastState.padState[player].Buttons.A == ButtonState.Released);
            }
            return false;
        }
        public bool IsBButtonPressed(int player)
        {
            GamePadButtons bCurrent = currentState.padState[player].Buttons;
            
            if (bCurrent.B == ButtonState.Pressed)
            {
                return (lastState.padState[player].Buttons.B == ButtonState.Released);
            }
            return false;
        }

        /// <summary>
        /// D-pad directions use the same edge check, so holding a direction moves one step only,
        /// unlike the left stick, which repeats.
        /// </summary>
        public bool IsButtonPressedDPadUp(int player)
        {
            GamePadDPad dCurrent = currentState.padState[player].DPad;

            if (dCurrent.Up == ButtonState.Pressed)
            {
                return (lastState.padState[player].DPad.Up == ButtonState.Released);
            }
            return false;           
        }
        public bool IsButtonPressedDPadDown(int player)
        {
            GamePadDPad dCurrent = currentState.padState[player].DPad;

            if (dCurrent.Down == ButtonState.Pressed)
            {
                return (lastState.padState[player].DPad.Down == ButtonState.Released);
            }
            return false;            
        }
        public bool IsButtonPressedDPadLeft(int player)
        {
            GamePadDPad dCurrent = currentState.padState[player].DPad;

            if (dCurrent.Left == ButtonState.Pressed)
            {
                return (lastState.padState[player].DPad.Left == ButtonState.Released);
            }
            return false;            
        }
        public bool IsButtonPressedDPadRight(int player)
        {
            GamePadDPad dCurrent = currentState.padState[player].DPad;

            if (dCurrent.Right == ButtonState.Pressed)
            {
                return (lastState.padState[player].DPad.Right == ButtonState.Released);
            }
            return false;
        }

        /// <summary>
        /// Handles one player's grid input for a frame in two modes chosen by Scroll.RowSelected:
        /// when false, the stick and D-pad move SelCol and SelRow over 0 to 8; when true, they
        /// cycle EnterNum over 1 to 9. The player is passed by ref and changed in place.
        /// </summary>
        public void ProcessScrollInput(ref GameManager.PlayerClass player)
        {
            if (IsXButtonPressed(player.playerIndex) || IsAButtonPressed(player.playerIndex))
            {
                // The RowSelected test below runs after this toggle, so the cell checks happen
                // only on an A or X press that leaves RowSelected false.
                player.Scroll.ToggleRowSelected(true);
                if (!player.Scroll.RowSelected)
                {
                    // Clears the penalty flag of the selected cell before the checks; GivenPenalty
                    // is indexed column first, then row.
                    player.GivenPenalty[player.Scroll.SelCol, player.Scroll.SelRow] = false;
                    // A solved board marks the player and checks the high score; otherwise
                    // CheckIfCorrect runs. CheckEnteredWrong runs in both cases.
                    if (GameManager.CheckSolved(ref player) == true)
                    {     
                        player.Solved = true;
                        GameManager.CheckHighScore(ref player);
                    }
                    else
                    {
                        GameManager.CheckIfCorrect(ref player);
                    }
                    GameManager.CheckEnteredWrong(ref player);
                }
            }
            if (IsBButtonPressed(player.playerIndex))
            {
                player.Scroll.ToggleRowSelected(false);
            }
            // Defaults used by the counter reset at the end when the stick is not tilted on an
            // axis: a delay counter is then cleared only once it passes 300.
            float maxX = 300;
            float maxY = 300;
            if (!player.Scroll.RowSelected)
            {
                if (IsLeftThumbPressed(player.playerIndex))
                {
                    GamePadThumbSticks tsCurrent = currentState.padState[player.playerIndex].ThumbSticks;
                    if (tsCurrent.Left.X > 0)
                    {
                        // Stronger tilt lowers the threshold, so the cursor repeats faster. For
                        // example, with PadDelay at 300, X = 1.0 gives 300 - 185 = 115 and X = 0.5
                        // gives 207.5.
                        maxX = GameOptions.PadDelay - 185 * currentState.padState[player.playerIndex].ThumbSticks.Left.X;
                        if (player.gamePadDelayX > maxX)
                        {
                            // Stick movement clamps at the last column instead of wrapping, unlike
                            // the D-pad below.
                            if (player.Scroll.SelCol < 8)
                                player.Scroll.SelCol++;
                            else
                                player.Scroll.SelCol = 8;
                        }
                    }
                    // `< -0` is the same test as `< 0`.
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.X < -0)
                    {
                        // X is negative here, so adding 185 * X lowers the threshold by the tilt
                        // amount: X = -0.6 gives PadDelay - 111.
                        maxX = GameOptions.PadDelay + 185 * currentState.padState[player.playerIndex].ThumbSticks.Left.X;
                        if (player.gamePadDelayX > maxX)
                        {
                            if (player.Scroll.SelCol > 0)
                                player.Scroll.SelCol--;
                            else
                                player.Scroll.SelCol = 0;
                        }
                    }
                    // A stick pushed down gives a negative Y and moves to a higher SelRow, clamped
                    // at 8.
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.Y < -0)
                    {
                        maxY = GameOptions.PadDelay + 185 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.SelRow < 8)
                                player.Scroll.SelRow++;
                            else
                                player.Scroll.SelRow = 8;
                        }
                    }
                    // A stick pushed up moves to a lower SelRow, clamped at 0.
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.Y > 0)
                    {
                        maxY = GameOptions.PadDelay - 185 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.SelRow > 0)
                                player.Scroll.SelRow--;
                            else
                                player.Scroll.SelRow = 0;
                        }
                    }
                }
                // D-pad movement is edge-triggered and ignores the delay counters, and it wraps:
                // column 8 goes to 0 and 0 goes to 8.
                if (IsButtonPressedDPadRight(player.playerIndex))
                {
                    if (player.Scroll.SelCol < 8)
                        player.Scroll.SelCol++;
                    else
                        player.Scroll.SelCol = 0;
                }
                if (IsButtonPressedDPadLeft(player.playerIndex))
                {
                    if (player.Scroll.SelCol > 0)
                        player.Scroll.SelCol--;
                    else
                        player.Scroll.SelCol = 8;
                }
                // Down increases SelRow and wraps from 8 to 0, the same as the stick direction,
                // but with wrapping.
                if (IsButtonPressedDPadDown(player.playerIndex))
                {
                    if (player.Scroll.SelRow < 8)
                        player.Scroll.SelRow++;
                    else
                        player.Scroll.SelRow = 0;
                }
                if (IsButtonPressedDPadUp(player.playerIndex))
                {
                    if (player.Scroll.SelRow > 0)
                        player.Scroll.SelRow--;
                    else
                        player.Scroll.SelRow = 8;
                }
                
            }
            else
            {
                // In entry mode only the Y axis is read, with a factor of 175, and the digit wraps
                // between 9 and 1 in both directions.
                if (IsLeftThumbPressed(player.playerIndex))
                {
                    GamePadThumbSticks tsCurrent = currentState.padState[player.playerIndex].ThumbSticks;
                    if (tsCurrent.Left.Y > 0)
                    {
                        maxY = GameOptions.PadDelay - 175 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.EnterNum < 9)
                                player.Scroll.EnterNum++;
                            else
                                player.Scroll.EnterNum = 1;
                        }
                    }
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.Y < 0)
                    {
                        maxY = GameOptions.PadDelay + 175 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.EnterNum > 1)
                                player.Scroll.EnterNum--;
                            else
                                player.Scroll.EnterNum = 9;
                        }
                    }
                }
                // On the D-pad, down lowers the digit and up raises it; both wrap within 1 to 9.
                if (IsButtonPressedDPadDown(player.playerIndex))
                {
                    if (player.Scroll.EnterNum > 1)
                        player.Scroll.EnterNum--;
                    else
                        player.Scroll.EnterNum = 9;
                }
                if (IsButtonPressedDPadUp(player.playerIndex))
                {
                    if (player.Scroll.EnterNum < 9)
                        player.Scroll.EnterNum++;
                    else
                        player.Scroll.EnterNum = 1;
                }
            }
            // The reset uses the same threshold as the move test above, so each repeated move also
            // clears its counter and the next move waits for the counter to climb again. An axis
            // that was not tilted keeps the threshold of 300.
            if (player.gamePadDelayX > maxX)
                player.gamePadDelayX = 0;
            if (player.gamePadDelayY > maxY)
                player.gamePadDelayY = 0;
        }

        /// <summary>
        /// Co-op version of ProcessScrollInput for two players on one board. Entry mode is refused
        /// when both cursors are on the same cell, the stick factor for cursor movement is 225
        /// instead of 185, and the solve checks always run on GameManager.Player1 whichever player
        /// pressed.
        /// </summary>
        public void ProcessScrollInputCoOp(ref GameManager.PlayerClass player,ref GameManager.PlayerClass OtherPlayer)
        {
            if (IsXButtonPressed(player.playerIndex) || IsAButtonPressed(player.playerIndex))
            {
                // Positions are compared as "column row" text, for example "3 5", so the two
                // cursors match only when both coordinates are equal.
                string playerCurrent = player.Scroll.SelCol.ToString() + " " + player.Scroll.SelRow.ToString();
                string playerOther = OtherPlayer.Scroll.SelCol.ToString() + " " + OtherPlayer.Scroll.SelRow.ToString();
                if (playerCurrent != playerOther)
                {
                    // The toggle is skipped when the cursors coincide, but the RowSelected test
                    // below still runs on this player's current value.
                    player.Scroll.ToggleRowSelectedCoOp(true);
                }
                if (!player.Scroll.RowSelected)
                {
                    // The penalty flag is cleared on the player who pressed, while the checks that
                    // follow read and change GameManager.Player1.
                    player.GivenPenalty[player.Scroll.SelCol, player.Scroll.SelRow] = false;
                    if (GameManager.CheckSolved(ref GameManager.Player1) == true)
                    {
                        GameManager.Player1.Solved = true;
                        GameManager.CheckHighScore(ref GameManager.Player1);
                    }
                    else
                    {
                        GameManager.CheckIfCorrect(ref GameManager.Player1);
                    }
                    GameManager.CheckEnteredWrong(ref GameManager.Player1);
                }
            }
            if (IsBButtonPressed(player.playerIndex))
            {
                player.Scroll.ToggleRowSelectedCoOp(false);
            }
            float maxX = 300;
            float maxY = 300;
            if (!player.Scroll.RowSelected)
            {
                if (IsLeftThumbPressed(player.playerIndex))
                {
                    GamePadThumbSticks tsCurrent = currentState.padState[player.playerIndex].ThumbSticks;
                    if (tsCurrent.Left.X > 0)
                    {
                        // With 225 as the factor, full tilt gives PadDelay - 225, so the co-op
                        // cursor repeats faster than the single-player one at the same tilt.
                        maxX = GameOptions.PadDelay - 225 * currentState.padState[player.playerIndex].ThumbSticks.Left.X;
                        if (player.gamePadDelayX > maxX)
                        {
                            if (player.Scroll.SelCol < 8)
                                player.Scroll.SelCol++;
                            else
                                player.Scroll.SelCol = 8;
                        }
                    }
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.X < -0)
                    {
                        maxX = GameOptions.PadDelay + 225 * currentState.padState[player.playerIndex].ThumbSticks.Left.X;
                        if (player.gamePadDelayX > maxX)
                        {
                            if (player.Scroll.SelCol > 0)
                                player.Scroll.SelCol--;
                            else
                                player.Scroll.SelCol = 0;
                        }
                    }
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.Y < -0)
                    {
                        maxY = GameOptions.PadDelay + 225 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.SelRow < 8)
                                player.Scroll.SelRow++;
                            else
                                player.Scroll.SelRow = 8;
                        }
                    }
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.Y > 0)
                    {
                        maxY = GameOptions.PadDelay - 225 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.SelRow > 0)
                                player.Scroll.SelRow--;
                            else
                                player.Scroll.SelRow = 0;
                        }
                    }
                }
                // The D-pad wraps at the grid edges, the same as in single-player mode.
                if (IsButtonPressedDPadRight(player.playerIndex))
                {
                    if (player.Scroll.SelCol < 8)
                        player.Scroll.SelCol++;
                    else
                        player.Scroll.SelCol = 0;
                }
                if (IsButtonPressedDPadLeft(player.playerIndex))
                {
                    if (player.Scroll.SelCol > 0)
                        player.Scroll.SelCol--;
                    else
                        player.Scroll.SelCol = 8;
                }
                if (IsButtonPressedDPadDown(player.playerIndex))
                {
                    if (player.Scroll.SelRow < 8)
                        player.Scroll.SelRow++;
                    else
                        player.Scroll.SelRow = 0;
                }
                if (IsButtonPressedDPadUp(player.playerIndex))
                {
                    if (player.Scroll.SelRow > 0)
                        player.Scroll.SelRow--;
                    else
                        player.Scroll.SelRow = 8;
                }

            }
            else
            {
                if (IsLeftThumbPressed(player.playerIndex))
                {
                    GamePadThumbSticks tsCurrent = currentState.padState[player.playerIndex].ThumbSticks;
                    if (tsCurrent.Left.Y > 0)
                    {
                        // Digit cycling keeps the single-player factor of 175.
                        maxY = GameOptions.PadDelay - 175 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.EnterNum < 9)
                                player.Scroll.EnterNum++;
                            else
                                player.Scroll.EnterNum = 1;
                        }
                    }
                    if (currentState.padState[player.playerIndex].ThumbSticks.Left.Y < 0)
                    {
                        maxY = GameOptions.PadDelay + 175 * currentState.padState[player.playerIndex].ThumbSticks.Left.Y;
                        if (player.gamePadDelayY > maxY)
                        {
                            if (player.Scroll.EnterNum > 1)
                                player.Scroll.EnterNum--;
                            else
                                player.Scroll.EnterNum = 9;
                        }
                    }
                }
                if (IsButtonPressedDPadDown(player.playerIndex))
                {
                    if (player.Scroll.EnterNum > 1)
                        player.Scroll.EnterNum--;
                    else
                        player.Scroll.EnterNum = 9;
                }
                if (IsButtonPressedDPadUp(player.playerIndex))
                {
                    if (player.Scroll.EnterNum < 9)
                        player.Scroll.EnterNum++;
                    else
                        player.Scroll.EnterNum = 1;
                }
            }
            // Counter reset identical to the single-player method; each player's counters live in
            // that player's own record.
            if (player.gamePadDelayX > maxX)
                player.gamePadDelayX = 0;
            if (player.gamePadDelayY > maxY)
                player.gamePadDelayY = 0;
        }

        /// <summary>
        /// i is the controller index that asked to join. If Player1 has no gamer tag yet, that
        /// controller becomes Player1; otherwise it becomes Player2. Uses currentState, so
        /// BeginInputProcessing must have run this frame.
        /// </summary>
        public void SetGamerProfiles(int i)
        {
            if (GameManager.Player1.GamerTag == null)
            {
                // Copies the tag, defaults and picture of the signed-in gamer on controller i; if
                // none is signed in there, GamerTag stays null and the guest fallback below
                // applies.
                foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
                {
                    if ((int)gamer.PlayerIndex == i)
                    {
                        GameManager.Player1.playerIndex = (int)gamer.PlayerIndex;
                        GameManager.Player1.GamerTag = gamer.Gamertag;
                        GameManager.Player1.gameDefaults = gamer.GameDefaults;
                        try
                        {
                            // A failed profile lookup is caught and leaves the player without a
                            // picture instead of aborting the join.
                            GameManager.Player1.picture = gamer.GetProfile().GamerPicture;
                        }
                        catch
                        {
                            GameManager.Player1.picture = null;
                        }
                    }
                }
                if (GameManager.Player1.GamerTag == null)
                {
                    GameManager.Player1.GamerTag = "Guest 1";
                    GameManager.Player1.playerIndex = i;
                    GameManager.Player1.gameDefaults = null;
                    GameManager.Player1.picture = null;
                }
                // Readiness is set whether a signed-in profile or the guest name was used.
                GameManager.Player1.isPlayerReady = true;
                
                // Counts connected controllers other than i. x ends as the last such index, which
                // is the only one when count is 1.
                int count = 0;
                int x = 0;
                for (int n = 0; n < 4; n++)
                {
                    if ((currentState.padState[n].IsConnected) && n != i)
                    {
                        count++;
                        x = n;
                    }
                }               
                // Player2 is assigned automatically only when exactly one other pad is connected;
                // with zero or two or more others, Player2 is left as it was.
                if (count == 1)
                {
                    foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
                    {
                        if ((int)gamer.PlayerIndex == x)
                        {
                            GameManager.Player2.playerIndex = (int)gamer.PlayerIndex;
                            GameManager.Player2.GamerTag = gamer.Gamertag;
                            GameManager.Player2.gameDefaults = gamer.GameDefaults;
                            try
                            {
                                GameManager.Player2.picture = gamer.GetProfile().GamerPicture;
                            }
                            catch
                            {
                                GameManager.Player2.picture = null;
                            }
                        }
                    }
                    // The guest fallback applies only if no tag was found above and Player2 had
                    // none before this call.
                    if (GameManager.Player2.GamerTag == null)
                    {
                        GameManager.Player2.GamerTag = "Guest 2";
                        GameManager.Player2.playerIndex = x;
                        GameManager.Player2.gameDefaults = null;
                        GameManager.Player2.picture = null;
                    }
                    GameManager.Player2.isPlayerReady = true;
                }
            }
            else
            {
                // This branch runs whenever Player1 already has a tag, and it assigns controller i
                // to Player2 by the same lookup and guest fallback.
                foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
                {
                    if ((int)gamer.PlayerIndex == i)
                    {
                        GameManager.Player2.playerIndex = (int)gamer.PlayerIndex;
                        GameManager.Player2.GamerTag = gamer.Gamertag;
                        GameManager.Player2.gameDefaults = gamer.GameDefaults;
                        try
                        {
                            GameManager.Player2.picture = gamer.GetProfile().GamerPicture;
                        }
                        catch
                        {
                            GameManager.Player2.picture = null;
                        }
                    }
                }                
                if (GameManager.Player2.GamerTag == null)
                {
                    GameManager.Player2.GamerTag = "Guest 2";
                    GameManager.Player2.playerIndex = i;
                    GameManager.Player2.gameDefaults = null;
                    GameManager.Player2.picture = null;
                }
                GameManager.Player2.isPlayerReady = true;
            }          
        }

    }

    /// <summary>
    /// One snapshot of gamepads and keyboard; InputManager holds two and moves data from current to
    /// last with CopyInput.
    /// </summary>
    public class InputState
    {
        /// <summary>
        /// Element n holds PlayerIndex n + 1 (0 is PlayerIndex.One), so every player index passed
        /// to InputManager must be 0 to 3.
        /// </summary>
        public GamePadState[] padState;
        public KeyboardState keyState;

        public InputState()
        {
            padState = new GamePadState[4];
            keyState = new KeyboardState();
        }

        /// <summary>
        /// Polls each pad by its fixed PlayerIndex and the keyboard once, so every query in a frame
        /// sees the same values.
        /// </summary>
        public void GetInput()
        {
            padState[0] = GamePad.GetState(PlayerIndex.One);
            padState[1] = GamePad.GetState(PlayerIndex.Two);
            padState[2] = GamePad.GetState(PlayerIndex.Three);
            padState[3] = GamePad.GetState(PlayerIndex.Four);
            keyState = Keyboard.GetState();
        }

        /// <summary>
        /// Copies elements into this snapshot's own array instead of taking the other array
        /// reference. GamePadState and KeyboardState are structs, so the values stay fixed when the
        /// source is polled again. Sharing one array would make the last and current snapshots
        /// identical, and no press would be detected.
        /// </summary>
        public void CopyInput(InputState state)
        {
            padState[0] = state.padState[0];
            padState[1] = state.padState[1];
            padState[2] = state.padState[2];
            padState[3] = state.padState[3];
            keyState = state.keyState;
        }
    }
}
