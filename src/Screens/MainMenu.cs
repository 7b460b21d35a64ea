/*
 * Runs the main menu screen of the Sudoku game: it loads its textures when it gains focus, reads
 * up to four gamepads each frame to move a highlighted index through the menu and act on the
 * chosen entry, and draws a drifting background, the logo and a column of menu rows cut from one
 * sprite sheet. The screen manager is expected to call SetFocus with focus true before Draw2D,
 * because the graphics device, sprite batch and textures are assigned only there. State is shared
 * through static GameManager fields: isPaused gates input, BGTime drives the background animation,
 * and GameSaver decides whether Resume is usable. The entry count depends on trial mode, which
 * adds a Buy entry at the end.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Sudoku;
using Sudoku.Helpers;
using Sudoku.Managers;


namespace Sudoku.Screens
{
    /// <summary>
    /// Menu screen whose selection state is the single MenuItem index; input handlers change it and
    /// Draw2D reads it to pick which row gets the cursor and the highlighted sprite column.
    /// </summary>
    public class MainMenu : Screen
    {

        /// <summary>
        /// Used both to switch screens and to show the exit confirmation dialog.
        /// </summary>
        ScreenManager screenManager;
        /// <summary>
        /// Assigned on every SetFocus call; Draw2D dereferences it, so drawing before the first
        /// SetFocus would fail.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;

        /// <summary>
        /// Milliseconds since the last menu move; thumbstick moves wait until it exceeds
        /// GameOptions.PadDelay, so a held stick repeats at that rate, while D-pad presses move
        /// immediately.
        /// </summary>
        float PadTime;
        /// <summary>
        /// Sprite sheet with split rows, one per entry, and two columns: Draw2D takes the left half
        /// for the selected entry and the right half for the others.
        /// </summary>
        Texture2D MainMenuItems;
        Texture2D Background;
        Texture2D Cursor;
        Texture2D Black;
        Texture2D MainLogo;
        Texture2D Clouds;

        // THE NUMBER OF OPTIONS ON THE MENU
        int MenuCount = 8;
        // HOW THE SPRITE ARE SPLIT
        int split = 8;
        // WHICH MENU ITEM HAVE WE SELECTED
        int MenuItem = 0;

        /// <summary>
        /// Cursor angle in radians, kept between 0 and about 2π by Update.
        /// </summary>
        float CursorRotation = 0f;

        /// <summary>
        /// Background offset curves keyed in milliseconds over a 15000 ms cycle; each starts and
        /// ends at 0 and dips to -50 (x at 8000, y at 5000), so the background drifts up-left and
        /// back with no jump when Update wraps BGTime.
        /// </summary>
        Curve bgX = new Curve();
        Curve bgY = new Curve();

        /// <summary>
        /// Only stores the manager and builds the curves; no content is loaded until SetFocus.
        /// </summary>
        public MainMenu(ScreenManager _screenManager)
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
        /// Loads everything only when focus is true; losing focus just updates the graphics
        /// reference and keeps the loaded assets.
        /// </summary>
        public override void SetFocus(ContentManager Content, bool focus, GraphicsDeviceManager _graphics)
        {
            graphics = _graphics;

            if (focus == true)
            {
                // A repeated focus gain would otherwise leave the previous SpriteBatch undisposed.
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
                font = Content.Load<SpriteFont>("Fonts/Arial");
                // The menu text and the logo come from a folder named after
                // GameManager.defaultLanguage, so each language needs its own copies of these two
                // textures.
                MainMenuItems = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/MainMenuItems");
                
                Background = Content.Load<Texture2D>("Menus/Background");
                Cursor = Content.Load<Texture2D>("Menus/Cursor");
                MainLogo = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/MainLogo");
                Black = Content.Load<Texture2D>("Black");
                Clouds = Content.Load<Texture2D>("Menus/clouds");

                // Music starts only on this branch, that is, when the storage device was not yet
                // connected.
                if (!GameManager.highScores.CheckStorageDeviceConnected())
                {
                    GameManager.highScores.ConnectToStorageDevice();
                    GameManager.audioManager.PlayMusic("music_1");
                }

                GameManager.GameSaver.CurrentGameState.returnToGame = false;

                // Trial mode shows eight entries with Buy at index 7; the full game shows seven,
                // ending at Quit (6). Update re-checks this every unpaused frame.
                if (Guide.IsTrialMode)
                {
                    MenuCount = 8;
                }
                else
                {
                    MenuCount = 7;
                }
            }
        }

        /// <summary>
        /// Increments the index although named Up; it is bound to D-pad down and stick down, which
        /// move to rows drawn lower on screen. With MenuCount 7, index 6 wraps to 0.
        /// </summary>
        private void MenuUp()
        {
            if (MenuItem < MenuCount - 1)
            {
                MenuItem++;
            }
            else
            {
                MenuItem = 0;
            }

            GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);

            PadTime = 0;
        }

        /// <summary>
        /// Decrements the index; from 0 it wraps to MenuCount - 1, that is 6 in the full game or 7
        /// in trial.
        /// </summary>
        private void MenuDown()
        {
            if (MenuItem > 0)
            {
                MenuItem--;
            }
            else
            {
                MenuItem = (MenuCount - 1);
            }

            GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);

            PadTime = 0;
        }

        /// <summary>
        /// Skipped entirely while GameManager.isPaused is set, so an open dialog blocks menu input;
        /// otherwise every one of the four pads is polled, and two pads can each move the cursor in
        /// the same frame.
        /// </summary>
        public override void ProcessInput(InputManager inputManager)
        {
            if (GameManager.isPaused == false)
            {
                inputManager.BeginInputProcessing();

                // Accumulated once per frame before the pad loop, so all pads share the same
                // repeat timer.
                PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;

                for (int i = 0; i < 4; i++)
                {

                    // Back pauses the game and opens the exit confirmation for the pad that
                    // pressed it.
                    if (inputManager.IsBackButtonPressed(i) == true )
                    {
                        GameManager.isPaused = true;

                        screenManager.ShowDialog((PlayerIndex)i, new string[] { local_strings.ReturntoXboxLive, local_strings.Cancel }, local_strings.AreYouSure,
                            local_strings.WouldYouLikeToExit, 1, MessageBoxIcon.Alert);

                    }

                    GamePadButtons buttons = inputManager.currentState.padState[i].Buttons;

                    if (buttons.Start == ButtonState.Pressed)
                    {
                        ButtonState state = inputManager.lastState.padState[i].Buttons.Start;
                    }

                    if (inputManager.IsButtonPressedDPadDown(i) == true)
                        MenuUp();

                    if (inputManager.IsButtonPressedDPadUp(i) == true)
                        MenuDown();

                    GamePadThumbSticks thumbs = inputManager.currentState.padState[i].ThumbSticks;

                    // Stick up (positive Y) moves to the previous entry; because MenuDown and
                    // MenuUp reset PadTime, the next stick move waits another PadDelay.
                    if (thumbs.Left.Y > 0 && PadTime > GameOptions.PadDelay)
                    {
                        MenuDown();
                    }

                    if (inputManager.currentState.padState[i].ThumbSticks.Left.Y < 0 && PadTime > GameOptions.PadDelay)
                    {
                        MenuUp();
                    }

                    // X and A both confirm the current entry, and the pad index i identifies the
                    // player who chose it.
                    if (inputManager.IsXButtonPressed(i) == true || inputManager.IsAButtonPressed(i) == true)
                    {
                        GameManager.GameSaver.CurrentGameState.returnToGame = false;

                        switch (MenuItem)
                        {
                            // Starts single-player setup with a fresh Player1, mode 0, and records
                            // the choosing pad's gamer profile.
                            case 0: // NEW GAME
                                {
                                    GameManager.GameSaver.CurrentGameState.returnToGame = false;
                                    GameManager.GameSaver.CurrentGameState.isGameSaved = false;
                                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                    GameManager.gameMode = 0;
                                    GameManager.Player1 = new GameManager.PlayerClass();
                                    inputManager.SetGamerProfiles(i);
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.SinglePlayerMenu, Vector4.Zero, 1f);
                                    break;
                                }
                            // Multiplayer resets both players and sets mode 1 before the profile
                            // is recorded.
                            case 1: // MULTI-GAME
                                {
                                    GameManager.GameSaver.CurrentGameState.returnToGame = false;
                                    GameManager.GameSaver.CurrentGameState.isGameSaved = false;
                                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                    GameManager.Player1 = new GameManager.PlayerClass();
                                    GameManager.Player2 = new GameManager.PlayerClass();

                                    GameManager.gameMode = 1;
                                    inputManager.SetGamerProfiles(i);
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.MultiPlayer, Vector4.Zero, 1f);
                                    break;
                                }
                            // Without a saved game this entry does nothing and plays no sound;
                            // Draw2D greys it out in the same case.
                            case 2: // RESUME
                                {
                                    if (GameManager.GameSaver.CurrentGameState.isGameSaved == true)
                                    {
                                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                        screenManager.SetNextScreen(ScreenManager.ScreenType.gameScreen, Vector4.Zero, 1f);
                                    }
                                    break;
                                }

                            case 3: // OPTIONS
                                {
                                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.Options, Vector4.Zero, 1f);
                                    break;

                                }
                            case 4: // HIGH SCORES
                                {
                                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.Highscores, Vector4.Zero, 1f);
                                    break;

                                }

                            // Unlike the other entries, Credits plays no select sound.
                            case 5: // CREDITS
                                {
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.Credits, Vector4.Zero, 1f);
                                    break;

                                }

                            // Pauses input first; trial players get the upsell screen, full-game
                            // players the same exit dialog as the Back button.
                            case 6: // QUIT
                                {
                                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                    GameManager.isPaused = true;

                                    if (Guide.IsTrialMode)
                                    {
                                        screenManager.SetNextScreen(ScreenManager.ScreenType.UpSell,Vector4.Zero,1f);
                                    }
                                    else
                                    {

                                        screenManager.ShowDialog((PlayerIndex)i, new string[] { local_strings.ReturntoXboxLive, local_strings.Cancel }, local_strings.AreYouSure,
                                            local_strings.WouldYouLikeToExit, 1, MessageBoxIcon.Alert);
                                    }
                                    break;

                                }

                            // Only reachable in trial mode, since MenuCount 8 is set only then.
                            case 7: // BUY
                                {
                                    try
                                    {

                                        // If opening the marketplace throws, the select sound and
                                        // the index reset below are skipped and the catch shows a
                                        // warning instead.
                                        Guide.ShowMarketplace((PlayerIndex)i);

                                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                                        MenuItem = 0;

                                    }
                                    catch
                                    {
                                        // Input stays blocked while the warning message box is up.
                                        GameManager.isPaused = true;

                                        Guide.BeginShowMessageBox((PlayerIndex)i,
                                             local_strings.ooops,
                                             local_strings.YouMustBeLoggedIn,
                                             new[] { local_strings.ReturntoMenu },
                                             0,
                                             MessageBoxIcon.Warning,
                                             new AsyncCallback(messageboxDone),
                                             null);

                                    }

                                    break;
                                }
                        }
                    }
                }
                inputManager.EndInputProcessing();
            }
        }

        /// <summary>
        /// Completion callback for the warning box; it clears the base Screen's ScreenPaused flag.
        /// </summary>
        public void messageboxDone(IAsyncResult result)
        {
            ScreenPaused = false;
        }

        public override void Update()
        {

            // Advances even while paused or while the Guide is open, so the background keeps
            // moving behind dialogs.
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;

            // Wrap point matches the last curve key; leftover time is dropped, so 14990 plus a
            // 16.7 ms frame gives 15006.7 and resets to 0, not 6.7.
            if (GameManager.BGTime > 15000f)
                GameManager.BGTime = 0f;

            if (!GameManager.isPaused && !Guide.IsVisible)
            {
                if (Guide.IsTrialMode)
                {
                    MenuCount = 8;
                }
                else
                {
                    MenuCount = 7;
                }

                if (GameManager.audioManager.isPlaying() == true)
                {
                    GameManager.audioManager.isStopped();
                }

                // 0.007 rad per millisecond is 7 rad per second, a little over one turn; a 16.7 ms
                // frame adds about 0.117 rad.
                CursorRotation += 0.007f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                // Resetting to 0 instead of subtracting 2π drops the overshoot, at most one
                // frame's step.
                if (CursorRotation > Math.PI * 2)
                    CursorRotation = 0;
            }

        }

        /// <summary>
        /// Layers in order: background, 75% black overlay, clouds via the screen manager, then logo
        /// and menu; the first batch is ended so the clouds land on top of the dimmed background.
        /// </summary>
        public override void Draw2D()
        {

            //        To clear an XNA game's back buffer, call the GraphicsDevice.Clear method.You
            //        must include the Microsoft.Xna.Framework.Graphics namespace before your class
            //definition in order to access this method.
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            // Immediate sort mode draws sprites in call order, which the layering relies on.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

             // The curves give offsets from 0 to -50 and the 1.1 scale enlarges the image by 10%
             // beyond its own size.
             spriteBatch.Draw(Background, new Vector2(bgX.Evaluate(GameManager.BGTime), bgY.Evaluate(GameManager.BGTime)),
                 new Rectangle(0, 0, Background.Width, Background.Height), Color.White, 0f,
                 Vector2.Zero, new Vector2(1.1f, 1.1f), SpriteEffects.None, 1f);
            
            // The Black texture is stretched to the background's unscaled size and drawn with
            // alpha 0.75 to dim it.
            spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height), new Color(new Vector4(1f, 1f, 1f, .75f)));

            spriteBatch.End();

            screenManager.DrawBackground(graphics.GraphicsDevice, Clouds);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            // MAINLOGO 
            spriteBatch.Draw(MainLogo, new Rectangle((Background.Width >> 1) - (MainLogo.Width >> 1), 75, MainLogo.Width, MainLogo.Height), Color.White);

            // Row i is drawn at y = 275 + 45 i, so index 6 sits at 545 and index 7 at 590.
            int startHeight = 275;
            // MENU   
            for (int i = 0; i < MenuCount; i++)
            {
               
                if (MenuItem != i)
                {
                    // Resume (index 2) is tinted dark grey when no saved game exists, matching its
                    // no-op selection.
                    if (i == 2)
                    {
                        if (GameManager.GameSaver.CurrentGameState.isGameSaved == true)
                        {
                            // Cells are half the sheet wide and Height / split tall, placed at x =
                            // viewport width / 2 - Width / 4 so the half-width cell is centred; a
                            // 512 by 400 sheet with split 8 gives 256 by 50 cells, with row 2
                            // starting at y = 100.
                            spriteBatch.Draw(MainMenuItems, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (MainMenuItems.Width >> 1 >> 1), startHeight + (i * 45), (MainMenuItems.Width >> 1), MainMenuItems.Height / split),
                                                                    new Rectangle(MainMenuItems.Width / 2, i * (MainMenuItems.Height / split), MainMenuItems.Width >> 1, MainMenuItems.Height / split), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(MainMenuItems, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (MainMenuItems.Width >> 1 >> 1), startHeight + (i * 45), (MainMenuItems.Width >> 1), MainMenuItems.Height / split),
                                                                    new Rectangle(MainMenuItems.Width / 2, i * (MainMenuItems.Height / split), MainMenuItems.Width >> 1, MainMenuItems.Height / split), Color.DarkGray);
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(MainMenuItems, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (MainMenuItems.Width >> 1 >> 1), startHeight + (i * 45), (MainMenuItems.Width >> 1), MainMenuItems.Height / split),
                                                                new Rectangle(MainMenuItems.Width / 2, i * (MainMenuItems.Height / split), MainMenuItems.Width >> 1, MainMenuItems.Height / split), Color.White);
                    }
                }
                else
                {

                   // MENU CURSOR
                    Rectangle dest;
                    Viewport vp = graphics.GraphicsDevice.Viewport;
                    

                        // The cursor's centre point sits 15 pixels left of the row's left edge and
                        // 40 pixels below the row's top.
                        dest = new Rectangle(vp.Width/2 - (MainMenuItems.Width>>1>>1) - 15, startHeight + 40 + (i * 45), Cursor.Width, Cursor.Height);


                        // The origin is half the cursor texture's size, and the destination size
                        // equals the texture size, so the cursor spins about its own centre.
                        spriteBatch.Draw(Cursor, dest, null, Color.White, CursorRotation, new Vector2((int)(dest.Width >> 1), (int)(dest.Height >> 1)), SpriteEffects.None, 0);
                    
                    // The selected row uses the left sprite column, but Resume still stays grey
                    // when there is no save.
                    if(i==2)
                    {
                        if (GameManager.GameSaver.CurrentGameState.isGameSaved == true)
                        {
                            spriteBatch.Draw(MainMenuItems, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (MainMenuItems.Width >> 1 >> 1), startHeight + (i * 45), (MainMenuItems.Width >> 1), MainMenuItems.Height / split),
                                                                    new Rectangle(0, i * (MainMenuItems.Height / split), MainMenuItems.Width >> 1, MainMenuItems.Height / split), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(MainMenuItems, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (MainMenuItems.Width >> 1 >> 1), startHeight + (i * 45), (MainMenuItems.Width >> 1), MainMenuItems.Height / split),
                                                                    new Rectangle(0, i * (MainMenuItems.Height / split), MainMenuItems.Width >> 1, MainMenuItems.Height / split), Color.DarkGray);
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(MainMenuItems, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (MainMenuItems.Width >> 1 >> 1), startHeight + (i * 45), (MainMenuItems.Width >> 1), MainMenuItems.Height / split),
                                                                new Rectangle(0, i * (MainMenuItems.Height / split), MainMenuItems.Width >> 1, MainMenuItems.Height / split), Color.White);
                    }
                }
            }

            
            // END
            spriteBatch.End();

        }

    }
}
