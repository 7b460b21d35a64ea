/*
 * Runs the single-player setup menu. SetFocus loads the textures and resets the choices.
 * ProcessInput reads every controller each frame to move between three rows and change each row's
 * value, Update advances the background drift and the blinking prompt, and Draw2D renders it all.
 * The choices live in submenu (index 0 winning type, 1 time, 2 difficulty) and MenuItem holds the
 * highlighted row; together these two fields decide which rows can be reached and which are drawn.
 * Start or A copies the choices into GameManager and GameOptions and opens the game screen, or the
 * tutorial when difficulty is 0.
 */
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Sudoku.Helpers;
using Sudoku.Managers;
namespace Sudoku.Screens
{
    /// <summary>
    /// Screen that leaves either for the main menu, the game screen or the tutorial, all through
    /// screenManager.SetNextScreen.
    /// </summary>
    public class SinglePlayerMenu : Screen
    {
        private ScreenManager screenManager;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont font;

        /// <summary>
        /// Milliseconds since the last menu move; a held thumbstick only moves again once this
        /// exceeds GameOptions.PadDelay, and every move resets it to zero. It is shared by vertical
        /// and horizontal stick moves and by all four controllers.
        /// </summary>
        float PadTime = 0.0f;
        /// <summary>
        /// Alpha and green/blue level of the prompt at the bottom; Update lowers it by 0.01 per
        /// call in the first half of each FlashTime cycle and raises it in the second.
        /// </summary>
        private float Blink = 1f;
        /// <summary>
        /// Milliseconds into the current blink cycle, running from 0 up to FlashTime and then
        /// restarting at 0.
        /// </summary>
        private float Flashing = 0f;
        int FlashTime = 1500;

        Texture2D CreateGameMenuItems;
        Texture2D pressa;
        Texture2D Background;
        Texture2D Title;
        Texture2D Cursor;
        Texture2D Black;
        Texture2D MenuBar;
        Texture2D MenuBarArrow;
        Texture2D MenuBarItems;
        Texture2D Clouds;

        /// <summary>
        /// Highlighted row: 0 winning type, 1 time, 2 difficulty. Row 1 is skipped while submenu[0]
        /// is 0, 2 or 4, and only row 0 is reachable while submenu[0] is 2.
        /// </summary>
        int MenuItem = 0;
        /// <summary>
        /// Chosen value per row, each kept in 0 to 5 by subMenuChange; the value doubles as the
        /// column index into the MenuBarItems atlas.
        /// </summary>
        int[] submenu = new int[3];

        /// <summary>
        /// Offset curves for the background drift, keyed in milliseconds of GameManager.BGTime.
        /// </summary>
        Curve bgX = new Curve();
        Curve bgY = new Curve();

        public SinglePlayerMenu(ScreenManager _screenManager)
        {
            this.screenManager = _screenManager;

            // x drifts to -50 at 8 s and y to -50 at 5 s, both returning to 0 at 15 s, so the loop
            // joins up when Update wraps BGTime at 15000.
            this.bgX.Keys.Add(new CurveKey(0, 0));
            this.bgX.Keys.Add(new CurveKey(8000, -50));
            this.bgX.Keys.Add(new CurveKey(15000, 0));

            this.bgY.Keys.Add(new CurveKey(0, 0));
            this.bgY.Keys.Add(new CurveKey(5000, -50));
            this.bgY.Keys.Add(new CurveKey(15000, 0));
        }

        
        /// <summary>
        /// Only a gain of focus does work; losing focus just stores the graphics device manager.
        /// The old SpriteBatch is disposed before a new one is made so repeated focus changes do
        /// not pile up undisposed batches.
        /// </summary>
        public override void SetFocus(ContentManager Content, bool focus, GraphicsDeviceManager _graphics)
        {
            this.graphics = _graphics;

            if (focus)
            {
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
                font = Content.Load<SpriteFont>("Fonts/Cartoon");

                MenuBar = Content.Load<Texture2D>("Menus/MenuBar");
                MenuBarArrow = Content.Load<Texture2D>("Menus/MenuBar_arrows");
                // Textures that carry text come from a folder named by
                // GameManager.defaultLanguage, so each language folder needs these asset names.
                MenuBarItems = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/MenuBarItems");
                Title = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/singleplayer");
                pressa = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/pressa_sing");

                CreateGameMenuItems = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/CreateGameMenuItems");
                Background = Content.Load<Texture2D>("Menus/Background");
                Cursor = Content.Load<Texture2D>("Menus/Cursor");
                Black = Content.Load<Texture2D>("Black");
                Clouds = Content.Load<Texture2D>("Menus/clouds");

                // Each visit starts on the first row with default choices; difficulty 3 starts the
                // game at DifficultyLevel 2, because values above 0 are shifted down by one on
                // Start.
                MenuItem = 0;

                submenu[0] = 0; //Winning type
                submenu[1] = 0; //Time
                submenu[2] = 3; //Difficulty
            }
        }

        /// <summary>
        /// Input is ignored while the game is paused. The four controllers are checked in turn, so
        /// D-pad presses from two pads on one frame both apply, while a thumbstick move resets
        /// PadTime and a second pad's stick waits for the next delay.
        /// </summary>
        public override void ProcessInput(InputManager inputManager)
        {
            if (!GameManager.isPaused)
            {
                inputManager.BeginInputProcessing();
                // Advanced once per call, not per controller, so the repeat delay is the same
                // whichever pad is held.
                PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;

                for (int i = 0; i < 4; i++)
                {
                    // If player presses the start button or A button on their 
                    // controller, assign their gamer profile settings to the game.
                    if (inputManager.IsStartButtonPressed(i) || inputManager.IsAButtonPressed(i))
                    {
                        inputManager.SetGamerProfiles(i);

                        // Difficulty 0 means tutorial: any value above 0 starts a game with
                        // DifficultyLevel one lower (3 becomes 2), while 0 opens the Tutorial
                        // screen instead. In both branches only Player1's readiness is checked,
                        // whichever controller pressed.
                        if (submenu[2] > 0)
                        {
                            if (GameManager.Player1.isPlayerReady)
                            {
                                GameOptions.DifficultyLevel = submenu[2] - 1;
                                GameManager.winningType = submenu[0];
                                GameManager.GameMPSel = submenu[1];

                                // Time limit in milliseconds: the minutes picked by submenu[1]
                                // times 60000, so a 10 minute entry gives 600000.
                                GameManager.TimeRemaining = 60000 * GameManager.GameMinutesPuzzles[submenu[1]]; // minutes in setting times 60 sec per minute
                                // Winning type 2 overrides the rows with a fixed 5 minute limit
                                // (300000 ms), a single queued puzzle and the lowest difficulty
                                // and time selection, matching the menu hiding the time and
                                // difficulty rows for that type; other types queue 20 puzzles.
                                if (submenu[0] == 2)
                                {
                                    GameManager.TimeRemaining = 60000 * 5; // 5 minutes in setting times 60 sec per minute
                                    GameManager.PuzzleQueueCount = 1;
                                    GameOptions.DifficultyLevel = 0;
                                    GameManager.GameMPSel = 0;
                                }
                                else
                                {
                                    GameManager.PuzzleQueueCount = 20;
                                }
                                GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                screenManager.SetNextScreen(ScreenManager.ScreenType.gameScreen, Vector4.Zero, 1f);
                            }
                        }
                        else
                        {
                            if (GameManager.Player1.isPlayerReady)
                            {
                                // Same setup as the game branch, except DifficultyLevel takes
                                // submenu[2] unshifted, which is 0 on this path.
                                GameOptions.DifficultyLevel = submenu[2];
                                GameManager.winningType = submenu[0];
                                GameManager.GameMPSel = submenu[1];

                                GameManager.TimeRemaining = 60000 * GameManager.GameMinutesPuzzles[submenu[1]]; // minutes in setting times 60 sec per minute
                                if (submenu[0] == 2)
                                {
                                    GameManager.TimeRemaining = 60000 * 5; // 5 minutes in setting times 60 sec per minute
                                    GameManager.PuzzleQueueCount = 1;
                                    GameOptions.DifficultyLevel = 0;
                                    GameManager.GameMPSel = 0;
                                }
                                else
                                {
                                    GameManager.PuzzleQueueCount = 20;
                                }
                                GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                screenManager.SetNextScreen(ScreenManager.ScreenType.Tutorial, Vector4.Zero, 1f);
                            }
                        }
                    }

                    // Moving down skips the time row when submenu[0] is 0, 2 or 4: from row 0 the
                    // extra step lands on row 2, so the cursor goes 0, 2, 0. With submenu[0] at 1,
                    // 3 or 5 it goes 0, 1, 2, 0. When submenu[0] is 2 the cursor is pinned to row
                    // 0.
                    if (inputManager.IsButtonPressedDPadDown(i))
                    {
                        if (MenuItem < 2)
                        {
                            if (submenu[0] == 0 || submenu[0] == 2 || submenu[0] == 4)
                            {
                                if (MenuItem == 0)
                                {
                                    MenuItem += 1; ;
                                }
                            }
                            MenuItem += 1;
                            if (submenu[0] == 2)
                            {
                                MenuItem = 0;
                            }
                        }
                        else
                        {
                            MenuItem = 0;
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        PadTime = 0.0f;
                    }
                    // Mirror of moving down: from row 2 the hidden time row is skipped back to row
                    // 0, and from row 0 the cursor wraps to row 2 unless submenu[0] is 2.
                    if (inputManager.IsButtonPressedDPadUp(i))
                    {
                        if (MenuItem > 0)
                        {
                            if (submenu[0] == 0 || submenu[0] == 2 || submenu[0] == 4)
                            {
                                if (MenuItem == 2)
                                {
                                    MenuItem -= 1;
                                }
                            }
                            MenuItem -= 1;
                            if (submenu[0] == 2)
                            {
                                MenuItem = 0;
                            }
                        }
                        else
                        {
                            MenuItem = 2;
                            if (submenu[0] == 2)
                            {
                                MenuItem = 0;
                            }
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        PadTime = 0.0f;
                    }

                    #region Controller
                    // The left thumbstick repeats the D-pad up and down moves, but only after
                    // PadTime passes the pad delay, so holding it steps once per delay instead of
                    // once per frame; Y above 0.5 moves up.
                    GamePadThumbSticks gamePadThumbSticks = inputManager.currentState.padState[i].ThumbSticks;

                    if (gamePadThumbSticks.Left.Y > 0.5f || gamePadThumbSticks.Left.Y > 0.5f)
                    {
                        if (PadTime > GameOptions.PadDelay)
                        {
                            if (MenuItem > 0)
                            {
                                if (submenu[0] == 0 || submenu[0] == 2 || submenu[0] == 4)
                                {
                                    if (MenuItem == 2)
                                    {
                                        MenuItem -= 1;
                                    }
                                }
                                MenuItem -= 1;
                                if (submenu[0] == 2)
                                {
                                    MenuItem = 0;
                                }
                            }
                            else
                            {
                                MenuItem = 2;
                                if (submenu[0] == 2)
                                {
                                    MenuItem = 0;
                                }
                            }
                            GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                            PadTime = 0.0f;
                        }
                    }
                    // Y below -0.5 moves down with the same skipping and wrapping as the D-pad.
                    if (inputManager.currentState.padState[i].ThumbSticks.Left.Y < -0.5f || inputManager.currentState.padState[i].ThumbSticks.Left.Y < -0.5f)
                    {
                        if (PadTime > GameOptions.PadDelay)
                        {
                            if (MenuItem < 2)
                            {
                                if (submenu[0] == 0 || submenu[0] == 2 || submenu[0] == 4)
                                {
                                    if (MenuItem == 0)
                                    {
                                        MenuItem += 1; ;
                                    }
                                }
                                MenuItem += 1;
                                if (submenu[0] == 2)
                                {
                                    MenuItem = 0;
                                }
                            }
                            else
                            {
                                MenuItem = 0;
                            }
                            GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                            PadTime = 0.0f;
                        }
                    }
                    #endregion

                    // Left and right change the value of whichever row is highlighted after this
                    // frame's up or down move.
                    ProcessSubMenuInput(inputManager, i);

                    // Back or B returns to the main menu without applying any choice.
                    if (inputManager.IsBackButtonPressed(i) || inputManager.IsBButtonPressed(i))
                    {
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                        screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1f);
                    }
                }
                inputManager.EndInputProcessing();
            }
        }

        /// <summary>
        /// Changes the highlighted row's value, then folds the winning type back into 0 to 2:
        /// stepping right from 2 gives 3, which becomes 0, and stepping left from 0 wraps to 5,
        /// which becomes 2. Time and difficulty use the full 0 to 5 range.
        /// </summary>
        private void ProcessSubMenuInput(InputManager inputManager, int i)
        {
            #region PC Keys
            switch (MenuItem)
            {
                case 0:
                    subMenuChange(0, inputManager, i);
                    if (submenu[0] == 3)
                    {
                        submenu[0] = 0;
                    }
                    if (submenu[0] == 5)
                    {
                        submenu[0] = 2;
                    }
                    break;
                case 1:
                    subMenuChange(1, inputManager, i);
                    break;
                case 2:
                    subMenuChange(2, inputManager, i);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Steps submenu[Menu] right or left with wrap-around between 0 and 5; D-pad presses step
        /// at once, while the thumbstick also needs PadTime past the pad delay and resets it. The
        /// range matches the six columns of the MenuBarItems atlas drawn in Draw2D.
        /// </summary>
        private void subMenuChange(int Menu, InputManager inputManager, int i)
        {
            if (inputManager.IsButtonPressedDPadRight(i))
            {
                if (submenu[Menu] < 5)
                {
                    submenu[Menu] += 1; ;
                }
                else
                {
                    submenu[Menu] = 0;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
            }
            if (inputManager.IsButtonPressedDPadLeft(i))
            {
                if (submenu[Menu] > 0)
                {
                    submenu[Menu] -= 1;
                }
                else
                {
                    submenu[Menu] = 5;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
            }


            #region Controller
            GamePadThumbSticks gamePadThumbSticks = inputManager.currentState.padState[i].ThumbSticks;

            // Stick X above 0.5 steps the value up, below -0.5 steps it down.
            if (gamePadThumbSticks.Left.X > 0.5f || gamePadThumbSticks.Left.X > 0.5f)
            {
                if (PadTime > GameOptions.PadDelay)
                {
                    if (submenu[Menu] < 5)
                    {
                        submenu[Menu] += 1; ;
                    }
                    else
                    {
                        submenu[Menu] = 0;
                    }
                    GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                    PadTime = 0.0f;
                }
            }
            if (inputManager.currentState.padState[i].ThumbSticks.Left.X < -0.5f || inputManager.currentState.padState[i].ThumbSticks.Left.X < -0.5f)
            {
                if (PadTime > GameOptions.PadDelay)
                {
                    if (submenu[Menu] > 0)
                    {
                        submenu[Menu] -= 1;
                    }
                    else
                    {
                        submenu[Menu] = 5;
                    }
                    GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                    PadTime = 0.0f;
                }
            }
            #endregion
        }

        public override void Update()
        {

            // Wraps at 15000 ms, the last key of both background curves, so the drift restarts
            // from offset (0,0).
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            if (GameManager.BGTime > 15000f) GameManager.BGTime = 0f; // 15 seconds to make a full animation


            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }

            // The pressa effect
            // Increment the flashing timer and check for under time (in milliseconds)
            if (this.Flashing < this.FlashTime)
            {
                this.Flashing += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                this.Flashing = 0;
            }

            // First half of blink cycle
            if (this.Flashing < (this.FlashTime / 2))
            {
                // Blink changes by a fixed 0.01 per Update rather than by elapsed time, so its
                // swing depends on the update rate: at 60 updates a second the 750 ms half cycle
                // is about 45 calls, taking Blink from 1 down to about 0.55 and back.
                this.Blink -= 0.01f;
            }
            else // Second half of blink cycle 
            {
                this.Blink += 0.01f;
            }


        }

        public override void Draw2D()
        {

            // Menu rows start at InitY - 10 = 290 and are 75 pixels apart (290, 365, 440); their
            // values sit 10 pixels lower at x 475.
            int InitY = 300;
            int InitX = 50;
            int InityPressa = 350;

            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Microsoft.Xna.Framework.Graphics.Color.Black, 1, 0);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.SaveState);


            // Background is scaled by 1.1 and placed at the curve offset for the current BGTime,
            // at layer depth 1 so BackToFront sorting puts it behind anything else in this batch.
            spriteBatch.Draw(this.Background,
                new Vector2(this.bgX.Evaluate((float)GameManager.BGTime), this.bgY.Evaluate((float)GameManager.BGTime)),
                new Rectangle(0, 0, this.Background.Width, this.Background.Height), Microsoft.Xna.Framework.Graphics.Color.White,
                0.0f, Vector2.Zero, new Vector2(1.1f, 1.1f), SpriteEffects.None, 1f);

            // Black stretched over the background's size with alpha 0.8 dims the moving
            // background.
            spriteBatch.Draw(this.Black,
                new Rectangle(0,
                    0,
                    this.Background.Width,
                    (int)(this.Background.Height)),
                    new Microsoft.Xna.Framework.Graphics.Color((new Vector4(1f, 1f, 1f, 0.8f))));

            // The batch ends before the clouds so ScreenManager.DrawBackground draws them over the
            // dimmed background and under the title and menu of the second batch.
            spriteBatch.End();

            screenManager.DrawBackground(graphics.GraphicsDevice, this.Clouds);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.SaveState);

            // Title is centered horizontally on the background's width, 75 pixels from the top.
            spriteBatch.Draw(Title,
                new Rectangle(this.Background.Width / 2 - this.Title.Width / 2, 75, this.Title.Width, this.Title.Height),
                Microsoft.Xna.Framework.Graphics.Color.White);


            // CreateGameMenuItems is a 2 column by 3 row atlas: row i is the label for menu row i,
            // the left column the highlighted look and the right column the plain one.
            for (int i = 0; i < 3; i++)
            {
                if (MenuItem != i)
                {
                    spriteBatch.Draw(CreateGameMenuItems,
                        new Rectangle(InitX + 25, (InitY - 10) + i * 75,
                        CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3),
                        new Rectangle(CreateGameMenuItems.Width / 2, (i * (CreateGameMenuItems.Height / 3)), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3),
                        Microsoft.Xna.Framework.Graphics.Color.White);
                    // Unhighlighted rows get a gray bar only while they can be reached: row 0
                    // always, row 1 only for winning types 1, 3 and 5, and row 2 unless the type
                    // is 2. The label itself is drawn in every case.
                    if (i == 0)
                    {
                        spriteBatch.Draw(MenuBar,
                            new Rectangle(400, (InitY - 10) + i * 75,
                            MenuBar.Width, MenuBar.Height),
                            Microsoft.Xna.Framework.Graphics.Color.Gray);
                    }
                    if (i == 1 && submenu[0] != 0 && submenu[0] != 2 && submenu[0] != 4)
                    {
                        spriteBatch.Draw(MenuBar,
                            new Rectangle(400, (InitY - 10) + i * 75,
                            MenuBar.Width, MenuBar.Height),
                            Microsoft.Xna.Framework.Graphics.Color.Gray);
                    }
                    if (i == 2 && submenu[0] != 2)
                    {
                        spriteBatch.Draw(MenuBar,
                            new Rectangle(400, (InitY - 10) + i * 75,
                            MenuBar.Width, MenuBar.Height),
                            Microsoft.Xna.Framework.Graphics.Color.Gray);
                    }
                }
                else
                {
                    spriteBatch.Draw(CreateGameMenuItems,
                        new Rectangle(InitX + 25, (InitY - 10) + i * 75,
                        CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3),
                        new Rectangle(0, (i * (CreateGameMenuItems.Height / 3)), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 3),
                        Microsoft.Xna.Framework.Graphics.Color.White);
                    // The highlighted row gets a white bar with the arrow overlay stretched to the
                    // bar's size.
                    spriteBatch.Draw(MenuBar,
                        new Rectangle(400, (InitY - 10) + i * 75,
                        MenuBar.Width, MenuBar.Height),
                        Microsoft.Xna.Framework.Graphics.Color.White);
                    spriteBatch.Draw(MenuBarArrow,
                        new Rectangle(400, (InitY - 10) + i * 75,
                        MenuBar.Width, MenuBar.Height),
                        Microsoft.Xna.Framework.Graphics.Color.White);
                }
            }
            // MenuBarItems is a 6 column by 4 row atlas whose column is the chosen value; atlas
            // row 0 holds winning types, rows 1 and 2 time labels and row 3 difficulties. For
            // example submenu[0] = 1 draws column 1 of atlas row 0.
            spriteBatch.Draw(MenuBarItems,
                        new Rectangle(475, InitY,
                        MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        new Rectangle(submenu[0] * (MenuBarItems.Width / 6), 0, MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        Microsoft.Xna.Framework.Graphics.Color.White);
            // The time value is drawn only for winning types 1, 3 and 5, the same types for which
            // the time row can be reached; type 3 reads its labels from atlas row 2 and types 1
            // and 5 from atlas row 1.
            switch (submenu[0])
            {
                case 1:
                    spriteBatch.Draw(MenuBarItems,
                        new Rectangle(475, InitY + 75,
                        MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        new Rectangle(submenu[1] * (MenuBarItems.Width / 6), (1 * (MenuBarItems.Height / 4)), MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        Microsoft.Xna.Framework.Graphics.Color.White);
                    break;
                case 3:
                    spriteBatch.Draw(MenuBarItems,
                        new Rectangle(475, InitY + 75,
                        MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        new Rectangle(submenu[1] * (MenuBarItems.Width / 6), (2 * (MenuBarItems.Height / 4)), MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        Microsoft.Xna.Framework.Graphics.Color.White);
                    break;
                case 5:
                    spriteBatch.Draw(MenuBarItems,
                        new Rectangle(475, InitY + 75,
                        MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        new Rectangle(submenu[1] * (MenuBarItems.Width / 6), (1 * (MenuBarItems.Height / 4)), MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                        Microsoft.Xna.Framework.Graphics.Color.White);
                    break;
            }
            // Difficulty is hidden for winning type 2, which forces DifficultyLevel 0 on Start.
            if (submenu[0] != 2)
            {
                spriteBatch.Draw(MenuBarItems,
                    new Rectangle(475, InitY + 150,
                    MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                    new Rectangle(submenu[2] * (MenuBarItems.Width / 6), (3 * (MenuBarItems.Height / 4)), MenuBarItems.Width / 6, MenuBarItems.Height / 4),
                    Microsoft.Xna.Framework.Graphics.Color.White);
            }

            // The prompt is centered at y 590; Blink drives alpha and the green and blue channels
            // while red stays 1, so it fades toward a reddish tint and back.
            spriteBatch.Draw(pressa,
                new Rectangle(this.Background.Width / 2 - (pressa.Width / 2), InityPressa + 240,
                      pressa.Width, pressa.Height),
                      new Microsoft.Xna.Framework.Graphics.Color(new Vector4(1f, Blink, Blink, Blink)));

            spriteBatch.End();


        }


    }
}
