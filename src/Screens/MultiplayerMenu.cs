/*
 * A two-player game setup menu. The player picks a win mode, a length value and a difficulty. Once
 * both players are ready, A or Start copies those picks into GameManager and GameOptions and opens
 * the game screen or the tutorial. SetFocus loads the art and resets the picks. Each frame
 * ProcessInput polls four pads: it moves the row cursor, passes left and right to subMenuChange to
 * cycle the focused row's value, and handles going back. Update advances the shared background
 * clock and the prompt's blink. Draw2D picks sprite-sheet cells from the same submenu array that
 * the input code edits.
 */
#region Using Statements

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

#endregion Using Statements

namespace Sudoku.Screens
{
    /// <summary>
    /// Multiplayer game setup menu
    /// </summary>
    public class MultiPlayerMenu : Screen
    {
        private ScreenManager screenManager;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        /// <summary>
        /// Milliseconds since the last thumbstick move or D-pad up/down press. It rises once per
        /// frame before the pad loop, so all four pads share it. Stick moves only register once it
        /// passes GameOptions.PadDelay, which limits their repeat rate.
        /// </summary>
        private float PadTime = 0;

        //--- multiplayer menu ---
        private Texture2D CreateGameMenuItems;
        private Texture2D pressa;
        private Texture2D pressa2;
        private Texture2D Background;
        private Texture2D Title;
        private Texture2D Cursor;
        private Texture2D Black;
        private Texture2D MenuBar;
        private Texture2D MenuBarArrow;
        private Texture2D MenuBarItems;
        private Texture2D Clouds;
        
        /// <summary>
        /// Flashing runs from 0 to FlashTime milliseconds and then restarts. Blink is the prompt's
        /// tint, lowered in the first half of each cycle and raised in the second.
        /// </summary>
        private float Flashing = 0.0f;
        private float Blink = 1.0f;
        private int FlashTime = 2000;

        /// <summary>
        /// Focused row, from 0 to 2: 0 is the win mode, 1 is the value indexed into
        /// GameMinutesPuzzles and 2 is the difficulty.
        /// </summary>
        private int MenuItem = 0;

        /// <summary>
        /// Background drift offsets in pixels over a 15000 ms loop. X goes 0, -50 at 8000 ms, then
        /// 0. Y goes 0, -50 at 5000 ms, then 0. Both end at 0, so the loop restarts without a jump.
        /// </summary>
        private Curve bgX = new Curve();
        private Curve bgY = new Curve();

        /// <summary>
        /// The value chosen on each row, indexed like MenuItem. subMenuChange keeps each entry
        /// between 0 and 5. Draw2D also uses each entry as a column in the six-column MenuBarItems
        /// sheet.
        /// </summary>
        int[] submenu = new int[3];


        /// <summary>
        /// Stores the screen manager and builds the two drift curves. Update and Draw2D evaluate
        /// those curves with GameManager.BGTime.
        /// </summary>
        public MultiPlayerMenu(ScreenManager _screenManager)
            : base()
        {
            screenManager = _screenManager;

            bgX.Keys.Add(new CurveKey(0f, 0f));
            bgX.Keys.Add(new CurveKey(8000f, -50f));
            bgX.Keys.Add(new CurveKey(15000f, 0f));
            bgY.Keys.Add(new CurveKey(0f, 0f));
            bgY.Keys.Add(new CurveKey(5000f, -50f));
            bgY.Keys.Add(new CurveKey(15000f, 0f));
        }

        /// <summary>
        /// Saves the graphics manager on every call, but only loads content and resets the menu
        /// when gaining focus. Losing focus leaves the loaded assets and the current picks alone.
        /// </summary>
        public override void SetFocus(ContentManager Content, bool focus, GraphicsDeviceManager _graphics)
        {
            this.graphics = _graphics;
            if (focus == true)
            {
                // The old SpriteBatch is disposed before a new one is made, so each focus gain
                // doesn't leave a batch behind.
                if (this.spriteBatch != null) this.spriteBatch.Dispose();
                this.spriteBatch = new SpriteBatch(this.graphics.GraphicsDevice);
                this.font = Content.Load<SpriteFont>("Fonts/Cartoon");
                this.MenuBar = Content.Load<Texture2D>("Menus/MenuBar");
                this.MenuBarArrow = Content.Load<Texture2D>("Menus/MenuBar_arrows");
                // Text images come from a folder named by GameManager.defaultLanguage. Background,
                // cursor and cloud art is shared by all languages.
                this.MenuBarItems = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/MenuBarItems");

                //--multiplayer menu---
                this.Title = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/multiplayer");
                this.pressa = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/pressa_sing");
                this.pressa2 = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/pressa_multi");
                this.CreateGameMenuItems = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/CreateGameMenuItems");
                this.Background = Content.Load<Texture2D>("Menus/Background");
                this.Cursor = Content.Load<Texture2D>("Menus/Cursor");
                this.Black = Content.Load<Texture2D>("Black");
                this.Clouds = Content.Load<Texture2D>("Menus/clouds");

                // Defaults on each entry: cursor on row 0, win mode 0, length index 0, difficulty
                // 3. With difficulty 3, confirming gives DifficultyLevel 2 and goes to the game
                // screen.
                this.MenuItem = 0;
                submenu[0]= 0;
                submenu[1] = 0;
                submenu[2] = 3;

            }
        }


        /// <summary>
        /// Does nothing while paused. Otherwise it handles start and confirm, row movement, value
        /// changes and back, in that order, for pads 0 to 3. Several pads can act in one frame, and
        /// a later pad sees what an earlier pad changed.
        /// </summary>
        public override void ProcessInput(InputManager inputManager)
        {
            //can't do anything when paused
            if (GameManager.isPaused != true)
            {
                //load the data from the current poll of the devices
                inputManager.BeginInputProcessing();
                                   
                // Added once per frame, not once per pad.
                PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
          
                for (int i = 0; i < 4; ++i)
                {
                    // Confirm logic. While Player2 isn't ready, a press only counts from a pad
                    // other than Player1's. That pad is passed to SetGamerProfiles, and then both
                    // ready flags are checked. Once Player2 is ready, any pad may confirm, and no
                    // select sound plays.
                    if(inputManager.IsStartButtonPressed(i)|| inputManager.IsAButtonPressed(i))
                    {
                        if(GameManager.Player2.isPlayerReady !=true)
                        {
                            if(GameManager.Player1.playerIndex != i)
                            {                     
                                inputManager.SetGamerProfiles(i);
                                // A difficulty of 0 means the tutorial. Any higher value is
                                // lowered by one and used as the difficulty of a real game. For
                                // example, 3 gives DifficultyLevel 2 on the game screen, while 0
                                // gives DifficultyLevel 0 and the Tutorial screen.
                                if(this.submenu[2]>0)
                                {
                                    if(GameManager.Player1.isPlayerReady == true && GameManager.Player2.isPlayerReady == true)
                                    {
                                        //Set the difficulty.
                                        GameOptions.DifficultyLevel = submenu[2]-1;
                                        //Set win condition.
                                        GameManager.winningType = submenu[0];
                                        // The same GameMinutesPuzzles entry is used both as
                                        // minutes (times 60000 gives milliseconds) and as the
                                        // puzzle target. For example, an entry of 10 gives
                                        // TimeRemaining 600000 and PuzzlesNeededToWin 10.
                                        // submenu[1] can be anything from 0 to 5.
                                        GameManager.GameMPSel = submenu[1];
                                        GameManager.TimeRemaining = 60000 * GameManager.GameMinutesPuzzles[submenu[1]];
                                        GameManager.PuzzlesNeededToWin = GameManager.GameMinutesPuzzles[submenu[1]];
                                        // Win mode 2 overrides the values set just above with a
                                        // fixed 5 minutes (300000 ms), a queue of 1, difficulty 0
                                        // and length index 0. It must come after those assignments
                                        // to take effect.
                                        if(submenu[0] == 2)//if using count mode.
                                        {
                                            GameManager.TimeRemaining = 60000 * 5;
                                            GameManager.PuzzleQueueCount = 1;
                                            GameOptions.DifficultyLevel = 0;
                                            GameManager.GameMPSel = 0;
                                        }
                                        else
                                        {
                                            GameManager.PuzzleQueueCount = 20;//get puzzle queue to reflect the change.
                                        }
                                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                        // Only sets the next screen. The rest of this frame's loop
                                        // still runs, so a back press later in the same frame can
                                        // replace it.
                                        screenManager.SetNextScreen(ScreenManager.ScreenType.gameScreen, Vector4.Zero, 1f);
                                    }
                                }
                                else
                                {
                                    // Same settings as the branch above, but with difficulty 0
                                    // kept as is and the Tutorial as the next screen.
                                    if(GameManager.Player1.isPlayerReady == true && GameManager.Player2.isPlayerReady == true)
                                    {
                                        GameOptions.DifficultyLevel =submenu[2];
                                        GameManager.winningType = submenu[0];
                                        GameManager.GameMPSel = submenu[1];
                                        GameManager.TimeRemaining = 60000 * GameManager.GameMinutesPuzzles[submenu[1]];
                                        GameManager.PuzzlesNeededToWin = GameManager.GameMinutesPuzzles[submenu[1]];
                                        if(submenu[0] == 2)
                                        {
                                            GameManager.TimeRemaining = 60000 * 5;
                                            GameManager.PuzzleQueueCount = 1;
                                            GameOptions.DifficultyLevel = 0;
                                            GameManager.GameMPSel = 0;
                                        }
                                        else
                                        {
                                            GameManager.PuzzleQueueCount = 20;//get puzzles to reflec the changes
                                        }
                                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                        screenManager.SetNextScreen(ScreenManager.ScreenType.Tutorial, Vector4.Zero, 1f);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The Player2-ready path, with the same difficulty split: above 0 goes
                            // to the game screen with the value lowered by one, and 0 goes to the
                            // tutorial.
                            if(this.submenu[2]>0)
                            {
                                if(GameManager.Player1.isPlayerReady == true && GameManager.Player2.isPlayerReady == true)
                                {
                                    GameOptions.DifficultyLevel = this.submenu[2]-1;
                                    GameManager.winningType = this.submenu[0];
                                    GameManager.GameMPSel = this.submenu[1];
                                    GameManager.TimeRemaining = 60000 * GameManager.GameMinutesPuzzles[this.submenu[1]];
                                    GameManager.PuzzlesNeededToWin = GameManager.GameMinutesPuzzles[this.submenu[1]];
                                    if(this.submenu[0] == 2)
                                    {
                                        GameManager.TimeRemaining = 60000 * 5;
                                        GameManager.PuzzleQueueCount = 1;
                                        GameOptions.DifficultyLevel = 0;
                                        GameManager.GameMPSel = 0;
                                    }
                                    else
                                    {
                                        GameManager.PuzzleQueueCount = 20;
                                    }
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.gameScreen, Vector4.Zero, 1f);
                                }
                            }
                            else
                            {
                                // Difficulty 0 path: the same settings are applied, then the
                                // tutorial opens.
                                if(GameManager.Player1.isPlayerReady == true && GameManager.Player2.isPlayerReady == true)
                                {
                                    GameOptions.DifficultyLevel = this.submenu[2];
                                    GameManager.winningType = this.submenu[0];
                                    GameManager.GameMPSel = this.submenu[1];
                                    GameManager.TimeRemaining = 60000 * GameManager.GameMinutesPuzzles[this.submenu[1]];
                                    GameManager.PuzzlesNeededToWin = GameManager.GameMinutesPuzzles[this.submenu[1]];
                                    if(this.submenu[0] == 2)
                                    {
                                        GameManager.TimeRemaining = 60000 * 5;
                                        GameManager.PuzzleQueueCount = 1;
                                        GameOptions.DifficultyLevel = 0;
                                        GameManager.GameMPSel = 0;
                                    }
                                    else
                                    {
                                        GameManager.PuzzleQueueCount = 20;
                                    }
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.Tutorial, Vector4.Zero, 1f);
                                }
                            }
                        }
                    }





                    // D-pad down. In win modes 0, 2 and 4, row 1 is skipped, so row 0 goes to row
                    // 2. From row 2 the cursor wraps to 0. Mode 2 pins the cursor to row 0,
                    // because that mode shows only the first row.
                    if (inputManager.IsButtonPressedDPadDown(i))
                    {
                        if (this.MenuItem < 2)
                        {
                            if (this.submenu[0] == 0 || this.submenu[0] == 2|| this.submenu[0] == 4)
                            {
                                if (this.MenuItem == 0)
                                {
                                    MenuItem += 1;
                                }
                            }
                            // Worked case: in mode 0 on row 0, the extra step above gives 1, this
                            // gives 2. In mode 1 on row 0, only this step runs, giving row 1.
                            MenuItem += 1;
                            if (this.submenu[0] == 2)
                            {
                                MenuItem = 0;
                            }
                        }
                        else
                        {
                            MenuItem = 0;
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove); 
                        // Resetting PadTime here makes a stick move right after a D-pad press wait
                        // out the pad delay.
                        PadTime = 0;
                    }
                    // D-pad up mirrors down. In modes 0, 2 and 4, row 2 jumps to row 0, and row 0
                    // wraps to row 2. Mode 2 always lands on row 0.
                    if (inputManager.IsButtonPressedDPadUp(i))
                    {
                        if (this.MenuItem > 0)
                        {
                            if (this.submenu[0] == 0 || this.submenu[0] == 2 || this.submenu[0] == 4)
                            {
                                if (this.MenuItem == 2)
                                {
                                    this.MenuItem -= 1;
                                }
                            }
                            this.MenuItem -= 1;
                            if (this.submenu[0] == 2)
                            {
                                this.MenuItem = 0;
                            }
                        }
                        else
                        {
                            this.MenuItem = 2;
                            if (this.submenu[0] == 2)
                            {
                                this.MenuItem = 0;
                            }
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        PadTime = 0;

                    }

                    // Left stick up does the same as D-pad up. It repeats only while PadTime is
                    // above GameOptions.PadDelay, and each move resets PadTime.
                    GamePadThumbSticks tmpStates = inputManager.currentState.padState[i].ThumbSticks;
                    if (tmpStates.Left.Y > 0.5f && PadTime > GameOptions.PadDelay)
                    {
                        if (this.MenuItem > 0)
                        {
                            if (this.submenu[0] == 0 || this.submenu[0] == 2|| this.submenu[0] == 4)
                            {
                                if (this.MenuItem == 2)
                                {
                                    this.MenuItem -= 1;
                                }
                            }
                            this.MenuItem -= 1;
                            if (this.submenu[0] == 2)
                            {
                                this.MenuItem = 0;
                            }
                        }
                        else
                        {
                            this.MenuItem = 2;
                            if (this.submenu[0] == 2)
                            {
                                this.MenuItem = 0;
                            }
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        PadTime = 0;

                    }
                    // Left stick down mirrors D-pad down, with the same delay rule.
                    if (inputManager.currentState.padState[i].ThumbSticks.Left.Y < -0.5f && PadTime > GameOptions.PadDelay)
                    {
                        if (this.MenuItem < 2)
                        {
                            if (this.submenu[0] == 0 || this.submenu[0] == 2 || this.submenu[0] == 4)
                            {
                                if (this.MenuItem == 0)
                                {
                                    this.MenuItem += 1;
                                }
                            }
                            this.MenuItem += 1;
                            if (this.submenu[0] == 2)
                            {
                                this.MenuItem = 0;
                            }
                        }
                        else
                        {
                            this.MenuItem = 0;
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        PadTime = 0;
                    }
                    
                    // Runs after this pad's up/down handling, so left and right apply to the row
                    // the cursor is on after any move this frame.
                    this.ProcessSubMenuInput(inputManager, i);

                    // Back or B returns to the main menu, whatever else happened this frame.
                    if (inputManager.IsBackButtonPressed(i) || inputManager.IsBButtonPressed(i))
                    {
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                        screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1f);
                    }
                }
                //kills input
                inputManager.EndInputProcessing();
            }//end ispaused if
        }//end processinput

        /// <summary>
        /// Sends the pad's left/right input to the submenu entry for the focused row. A MenuItem
        /// outside 0 to 2 changes nothing.
        /// </summary>
        private void ProcessSubMenuInput(InputManager inputManager, int i)
        {

            switch (this.MenuItem)
            {
                case 0:
                    subMenuChange(0, inputManager, i);
                    break;
                case 1:
                    subMenuChange(1, inputManager, i);
                    break;
                case 2:
                    subMenuChange(2, inputManager, i);
                    break;
                default:
                    break;
            }//end switch

        }//end SubProcessInput

        /// <summary>
        /// Cycles one submenu entry through 0 to 5 with wrap-around: right from 5 goes to 0, and
        /// left from 0 goes to 5. D-pad presses act at once and leave PadTime alone. Stick input
        /// needs PadTime above the pad delay and then resets it. A D-pad press and a stick push in
        /// the same frame both apply, so the value can move twice.
        /// </summary>
        private void subMenuChange(int Menu, InputManager inputManager, int i)
        {
            

            if (inputManager.IsButtonPressedDPadRight(i))
            {
                if (this.submenu[Menu] < 5)
                {
                    this.submenu[Menu] += 1;
                }
                else
                {
                    this.submenu[Menu] = 0;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                
            }
            if (inputManager.IsButtonPressedDPadLeft(i))
            {
                if (this.submenu[Menu] > 0)
                {
                    this.submenu[Menu] -= 1;
                }
                else
                {
                    this.submenu[Menu] = 5;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                

            }

            //thumb sticks basic direction reads
            GamePadThumbSticks tmpStates = inputManager.currentState.padState[i].ThumbSticks;


            // Right stick direction: same wrap as D-pad right, held back by the pad delay.
            if (tmpStates.Left.X > 0.5f && PadTime > GameOptions.PadDelay)
            {
                if (submenu[Menu] < 5)
                {
                    submenu[Menu] += 1;
                }
                else
                {
                    submenu[Menu] = 0;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                PadTime = 0;
            }
            // Left stick direction: same wrap as D-pad left, held back by the pad delay.
            if (inputManager.currentState.padState[i].ThumbSticks.Left.X < -0.5f && PadTime > GameOptions.PadDelay)
            {
                if (this.submenu[Menu] > 0)
                {
                    this.submenu[Menu] -= 1;
                }
                else
                {
                    this.submenu[Menu] = 5;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                PadTime = 0;

            }

            
        }


        /// <summary>
        /// Advances frame timers. BGTime wraps at 15000 ms to match the curves' last key. Flashing
        /// cycles over FlashTime, and Blink changes by 0.01 per frame, not per millisecond, so the
        /// blink speed follows the frame rate.
        /// </summary>
        public override void Update()
        {
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            // BGTime is a GameManager field, so the background drift carries on across screens
            // that use the same clock.
            if (GameManager.BGTime > 15000)
            {
                GameManager.BGTime = 0;
            }
            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }
            if (Flashing < FlashTime)
            {
                Flashing += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                Flashing = 0f;
            }
            // FlashTime >> 1 is half the cycle, 1000 ms of the 2000 ms. Blink falls for the first
            // 1000 ms of each cycle and rises for the rest.
            if (Flashing < FlashTime >> 1)
            {
                Blink -= 0.01f;
            }
            else
            {
                Blink += 0.01f;
            }

        }

        /// <summary>
        /// Draws in two sprite batches. The first draws the drifting background dimmed by a black
        /// overlay. The clouds are drawn between the batches. The second draws the title, the three
        /// rows, their values and the ready prompt. Rows start at y = 290 and are 75 pixels apart.
        /// </summary>
        public override void Draw2D()
        {
            int menu = 300;
            int menub = 350;
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1, 0);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            // The background is offset by the two curves at the current BGTime and drawn at 1.1
            // scale. It moves up to 50 pixels left and up and back again over 15 seconds.
            spriteBatch.Draw(Background, new Vector2(bgX.Evaluate(GameManager.BGTime), bgY.Evaluate(GameManager.BGTime)), new Rectangle(0, 0, Background.Width, Background.Height), Color.White, 0f, Vector2.Zero, new Vector2(1.1f, 1.1f), SpriteEffects.None, 1f);

            // The Black texture is stretched over the background size with alpha 0.8, which
            // darkens the background under the menu.
            spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height), new Color(new Vector4(1.0f, 1.0f, 1.0f, 0.8f)));
            spriteBatch.End();

            // The cloud layer is drawn outside either sprite batch, so the first batch is ended
            // before it and a second one begun after it.
            screenManager.DrawBackground(graphics.GraphicsDevice, this.Clouds);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            //screen text
            spriteBatch.Draw(Title, new Rectangle((Background.Width >> 1) - (Title.Width >> 1), 75, Title.Width, Title.Height), Color.White);
                // CreateGameMenuItems has two columns and three rows. Row i holds the label for
                // menu row i: the left column is the focused look and the right column the
                // unfocused look.
                for (int i = 0; i < 3; i++)
                {
                    if (this.MenuItem != i)
                    {
                        spriteBatch.Draw(CreateGameMenuItems, new Rectangle(75, menu - 10 + (i * 75), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3), new Rectangle(CreateGameMenuItems.Width / 2, i * (CreateGameMenuItems.Height / 3), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3), Color.White);
                        // Unfocused value bars are gray, and a row's bar is hidden when the win
                        // mode hides it. Row 1 has no bar in modes 0, 2 and 4, and row 2 has none
                        // in mode 2. These match the rows the cursor skips.
                        if (i == 0) { spriteBatch.Draw(MenuBar, new Rectangle(400, menu - 10 + (i * 75), MenuBar.Width, MenuBar.Height), Color.Gray); }
                        if (i == 1 && this.submenu[0] != 0 && this.submenu[0] != 2 &&this.submenu[0] != 4) { spriteBatch.Draw(MenuBar, new Rectangle(400, menu - 10 + (i * 75), MenuBar.Width, MenuBar.Height), Color.Gray); }
                        if (i == 2 && this.submenu[0] != 2) { spriteBatch.Draw(MenuBar, new Rectangle(400, menu - 10 + (i * 75), MenuBar.Width, MenuBar.Height), Color.Gray); }
                    }
                    else
                    {
                        // The focused row uses the left label column plus a white bar with arrows.
                        spriteBatch.Draw(CreateGameMenuItems, new Rectangle(75, menu - 10 + (i * 75), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3), new Rectangle(0, i * (CreateGameMenuItems.Height / 3), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3), Color.White);
                        spriteBatch.Draw(MenuBar, new Rectangle(400, menu - 10 + (i * 75), MenuBar.Width, MenuBar.Height), Color.White);
                        spriteBatch.Draw(MenuBarArrow, new Rectangle(400, menu - 10 + (i * 75), MenuBar.Width, MenuBar.Height), Color.White);
                    }
                }
                // MenuBarItems has six columns and four rows. The column is the submenu value. For
                // example, win mode 3 uses the cell at x = 3 * (Width / 6) in row 0.
                spriteBatch.Draw(MenuBarItems, new Rectangle(475, menu, (MenuBarItems.Width / 6), (MenuBarItems.Height / 4)), new Rectangle(this.submenu[0] * (MenuBarItems.Width / 6), 0, MenuBarItems.Width / 6, MenuBarItems.Height / 4), Color.White);

                // The length value's row in the sheet depends on the win mode: sheet row 1 for
                // modes 1 and 5, row 2 for mode 3. No value is drawn for the other modes.
                if (this.submenu[0] == 1)
                {
                    spriteBatch.Draw(MenuBarItems, new Rectangle(475, menu + 75, (MenuBarItems.Width / 6), (MenuBarItems.Height / 4)), new Rectangle(this.submenu[1] * (MenuBarItems.Width / 6), (MenuBarItems.Height / 4), MenuBarItems.Width / 6, MenuBarItems.Height / 4), Color.White);
                }
                if (this.submenu[0] == 3)
                {
                    spriteBatch.Draw(MenuBarItems, new Rectangle(475, menu + 75, (MenuBarItems.Width / 6), (MenuBarItems.Height / 4)), new Rectangle(this.submenu[1] * (MenuBarItems.Width / 6), 2 * (MenuBarItems.Height / 4), MenuBarItems.Width / 6, MenuBarItems.Height / 4), Color.White);
                }
                if (this.submenu[0] == 5)
                {
                    spriteBatch.Draw(MenuBarItems, new Rectangle(475, menu + 75, (MenuBarItems.Width / 6), (MenuBarItems.Height / 4)), new Rectangle(this.submenu[1] * (MenuBarItems.Width / 6), (MenuBarItems.Height / 4), MenuBarItems.Width / 6, MenuBarItems.Height / 4), Color.White);
                }
                // Difficulty comes from sheet row 3 and is hidden in win mode 2.
                if (this.submenu[0] != 2) { spriteBatch.Draw(MenuBarItems, new Rectangle(475, menu + 150, (MenuBarItems.Width / 6), (MenuBarItems.Height / 4)), new Rectangle(this.submenu[2] * (MenuBarItems.Width / 6), (MenuBarItems.Height / 4) * 3, MenuBarItems.Width / 6, MenuBarItems.Height / 4), Color.White); }

            // The prompt image depends on whether Player2 is ready. Both are drawn 590 pixels down
            // (350 + 240) and centered on the background width.
            if (GameManager.Player2.isPlayerReady == false)
            {
                // Red stays at 1 while green, blue and alpha follow Blink, so the prompt fades
                // toward red and transparent as Blink falls.
                spriteBatch.Draw(pressa2, new Rectangle((Background.Width >> 1) - (pressa2.Width / 2), menub + 240, pressa2.Width, pressa2.Height), new Color(new Vector4(1.0f, Blink, Blink, Blink)));
            }
            else
            {
                spriteBatch.Draw(pressa, new Rectangle((Background.Width >> 1) - (pressa.Width / 2), menub + 240, pressa.Width, pressa.Height), new Color(new Vector4(1.0f, Blink, Blink, Blink)));
            }
            spriteBatch.End();
        }//end draw
    }
}
