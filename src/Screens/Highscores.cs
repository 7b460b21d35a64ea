/*
 * Shows three high-score tables: best times per difficulty (menu item 0), arcade scores (item 1)
 * and highest scores (item 2). SetFocus loads fonts and language-specific textures and opens on
 * the item named by GameManager.HighlightMenu. ProcessInput lets any of four pads move the
 * selection vertically and cycle the difficulty on item 0, with stick moves throttled by PadTime
 * against GameOptions.PadDelay. B or Back clears the highlight state and returns to the main menu.
 * Update advances the shared background timer and the Blink pulse, which Draw2D uses to pan the
 * background and make the current players' entries flash.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sudoku.Helpers;
using Sudoku.Managers;
using Sudoku.Screens;

using TimeSpan2  = Sudoku.Helpers.HighScores.TimeSpan2;

namespace Sudoku.Screens
{
    public class Highscores : Screen
    {
        ScreenManager screenManager;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont scores;
        Texture2D Title, CreateGameMenuItems, Background,
                    infobox, besttime, bestscore, Black, MenuBar, MenuBarArrow,
                    MenuBarItems, Clouds, pressb;
        /// <summary>
        /// Milliseconds since the last stick-driven or vertical D-pad move. A stick move needs this
        /// to exceed GameOptions.PadDelay, so a held stick repeats once per delay instead of every
        /// frame.
        /// </summary>
        float PadTime = 0f;
        /// <summary>
        /// Pulse value kept between 0 and 1. It drives the fading of highlighted score rows and of
        /// the press-B prompt.
        /// </summary>
        float Blink = 1.0f;
        /// <summary>
        /// Milliseconds into the current FlashTime cycle, reset to 0 once it reaches FlashTime.
        /// </summary>
        float Flashing = 0f;
        int MenuItem = 0;
        /// <summary>
        /// Length of one blink cycle in milliseconds: Blink falls during the first half and rises
        /// during the second.
        /// </summary>
        int FlashTime = 1500;
        /// <summary>
        /// Row index into the MenuBarItems strip for each menu item's selector. Only submenu[0] is
        /// read, and it stays within 4..8, the difficulty rows.
        /// </summary>
        int[] submenu = new int[3];
        /// <summary>
        /// Background pan offsets as functions of GameManager.BGTime in milliseconds. X goes 0 →
        /// -50 → 0 with its extreme at 8000, and Y does the same with its extreme at 5000. Both
        /// return to 0 at 15000, where Update wraps the timer.
        /// </summary>
        Curve bgX = new Curve();
        Curve bgY = new Curve();


        public Highscores(ScreenManager _screenManager)
        {
            screenManager = _screenManager;
            bgX.Keys.Add(new CurveKey(0, 0));
            bgX.Keys.Add(new CurveKey(8000, -50));
            bgX.Keys.Add(new CurveKey(15000, 0));
            bgY.Keys.Add(new CurveKey(0, 0));
            bgY.Keys.Add(new CurveKey(5000, -50));
            bgY.Keys.Add(new CurveKey(15000, 0));
        }

        /// <summary>
        /// The graphics manager is stored on every call, but assets are loaded and selection state
        /// is reset only when the screen gains focus.
        /// </summary>
        public override void SetFocus(ContentManager Content, bool focus, GraphicsDeviceManager _graphics)
        {
            graphics = _graphics;
            
            if (focus)
            {

                // Regaining focus creates a new batch, so the previous one is disposed first
                // rather than abandoned.
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
                scores = Content.Load<SpriteFont>("Fonts/Arial");
                font = Content.Load<SpriteFont>("Fonts/Cartoon");
                MenuBar = Content.Load<Texture2D>("highscores/button");
                MenuBarArrow = Content.Load<Texture2D>("highscores/cursor");
                MenuBarItems = Content.Load<Texture2D>("highscores/" + GameManager.defaultLanguage + "/menuitems");
                Title = Content.Load<Texture2D>("highscores/" + GameManager.defaultLanguage + "/title");
                pressb = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/pressb");
                CreateGameMenuItems = Content.Load<Texture2D>("highscores/" + GameManager.defaultLanguage + "/menuitems");
                Background = Content.Load<Texture2D>("Menus/Background");
                infobox = Content.Load<Texture2D>("highscores/" + GameManager.defaultLanguage + "/infobox");
                besttime = Content.Load<Texture2D>("highscores/" + GameManager.defaultLanguage + "/besttime");
                bestscore = Content.Load<Texture2D>("highscores/" + GameManager.defaultLanguage + "/bestscore");
                Black = Content.Load<Texture2D>("Black");
                Clouds = Content.Load<Texture2D>("Menus/clouds");
                // Opening on HighlightMenu also makes the opened table the one whose matching
                // entries blink, since Draw2D only highlights when MenuItem equals HighlightMenu.
                MenuItem = GameManager.HighlightMenu;
                submenu[0] = 4; // first difficulty item is at index 4
                submenu[1] = 4;
            }
        }
        public override void ProcessInput(InputManager inputManager)
        {
            // When paused, returns before BeginInputProcessing, so no Begin/End pair runs for that
            // frame.
            if (GameManager.isPaused) return;

            inputManager.BeginInputProcessing();
            // PadTime advances once per frame, before the pad loop, so all four pads share one
            // repeat timer.
            PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            // Every controller can navigate. If two pads press down in the same frame, the
            // selection moves twice.
            for (int PlayerIndex = 0; PlayerIndex < 4; PlayerIndex++)
            {
                // D-pad down wraps the selection 0 → 1 → 2 → 0. D-pad presses are not gated by
                // PadDelay, but they reset PadTime so a stick move cannot follow immediately.
                if (inputManager.IsButtonPressedDPadDown(PlayerIndex))
                {
                    if (MenuItem < 2)
                        MenuItem += 1;
                    else
                        MenuItem = 0;

                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                    PadTime = 0f;
                }

                // D-pad up wraps 0 → 2 → 1 → 0.
                if (inputManager.IsButtonPressedDPadUp(PlayerIndex))
                {
                    if (MenuItem > 0)
                        MenuItem -= 1;
                    else
                        MenuItem = 2;

                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                    PadTime = 0f;
                }

                GamePadThumbSticks LeftStickPresent = inputManager.currentState.padState[PlayerIndex].ThumbSticks;
                // Stick pushed past half-way up behaves like D-pad up, but only once PadTime
                // exceeds PadDelay.
                if (LeftStickPresent.Left.Y > 0.5f && PadTime > GameOptions.PadDelay)
                {
                    if (MenuItem > 0)
                        MenuItem -= 1;
                    else
                        MenuItem = 2;

                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                    PadTime = 0f;
                }
                // Stick pushed past half-way down behaves like D-pad down, with the same delay
                // gate.
                if (inputManager.currentState.padState[PlayerIndex].ThumbSticks.Left.Y < -0.5f && PadTime > GameOptions.PadDelay)
                {
                    if (MenuItem < 2)
                        MenuItem += 1;
                    else
                        MenuItem = 0;

                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                    PadTime = 0f;
                }
                // Left/right input is checked for each pad after the vertical moves, so it applies
                // to the item selected after this frame's vertical change.
                ProcessSubMenuInput(inputManager, PlayerIndex);
                // Leaving clears GoToHighScoresScreen and both players' highlighted row, so no
                // entry flashes on the next visit, then plays the back sound and requests the main
                // menu. The loop still checks the remaining pads in this frame.
                if (inputManager.IsBackButtonPressed(PlayerIndex) || inputManager.IsBButtonPressed(PlayerIndex))
                {
                    GameManager.GoToHighScoresScreen = false;
                    GameManager.Player1.Highlightscore = null;
                    GameManager.Player2.Highlightscore = null;
                    GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                    screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1f);
				}
            }
            inputManager.EndInputProcessing();
        }
		
        /// <summary>
        /// Only item 0, the best-time table, has a left/right selector.
        /// </summary>
        private void ProcessSubMenuInput(InputManager inputManager, int i)
        {
            switch (MenuItem)
            {
                //Difficulty
                case 0: subMenuChange(0, inputManager, i); break;
                // Items 1 and 2 ignore horizontal input.
                case 1: break;
                case 2: break;
            }            
        }

        /// <summary>
        /// Cycles submenu[Menu] through 4..8 with wrap-around, for example 8 → 4 on right and 4 → 8
        /// on left. D-pad presses here do not reset PadTime. Stick moves use the same PadTime gate
        /// as vertical navigation and reset it.
        /// </summary>
        private void subMenuChange(int Menu, InputManager inputManager, int i)
        {
            if (inputManager.IsButtonPressedDPadRight(i))
            {
                if (submenu[Menu] < 8)
                    submenu[Menu] += 1;
                else
                    submenu[Menu] = 4;

                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
            }

            if (inputManager.IsButtonPressedDPadLeft(i))
            {
                if (submenu[Menu] > 4)
                    submenu[Menu] -= 1;
                else
                    submenu[Menu] = 8;

                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
            }
            GamePadThumbSticks LeftStickPresent = inputManager.currentState.padState[i].ThumbSticks;
            if (LeftStickPresent.Left.X > 0.5f && PadTime > GameOptions.PadDelay)
            {
                if (submenu[Menu] < 8)
                    submenu[Menu] += 1;
                else
                    submenu[Menu] = 4;

                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                PadTime = 0f;
            }
            if (inputManager.currentState.padState[i].ThumbSticks.Left.X < -0.5f && PadTime > GameOptions.PadDelay)
            {
                if (submenu[Menu] > 4)
                    submenu[Menu] -= 1;
                else
                    submenu[Menu] = 8;

                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                PadTime = 0f;
            }
        }


        public override void Update()
        {
            // BGTime lives in GameManager, so the background pan position is shared with other
            // screens that use it instead of restarting here.
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            // Wrapping at 15000 ms matches the last curve keys, where both offsets are back at 0,
            // so the pan loops without a jump.
            if (GameManager.BGTime > 15000)
                GameManager.BGTime = 0; // loop point - starting point of background animation (restart animation)
            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }
            // Flashing counts up to FlashTime and then resets to 0, giving a 1500 ms cycle.
            if (Flashing < FlashTime)
                Flashing += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            else
                Flashing = 0f;

            // FlashTime >> 1 is 750. Blink steps by 0.01 per Update call rather than per
            // millisecond, so the depth depends on frame rate. For example, at 60 updates per
            // second it falls about 45 steps from 1 to roughly 0.55, then climbs back and is
            // capped at 1.
            if (Flashing < FlashTime >> 1)
                Blink -= 0.01f;
            else
                Blink += 0.01f;

            // Clamp keeps Blink within 0..1 so the colours built from it stay valid.
            if (Blink > 1f)
                Blink = 1f;

            if (Blink < 0f)
                Blink = 0f;
        }

        public override void Draw2D()
        {
            // Shifts every layout position up by 25 pixels.
            int offset = 25;
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            // White at 0.8 alpha used to tint the black overlay, which dims the background to
            // about a fifth of its brightness.
            Vector4 c = new Vector4(1.0f, 1.0f, 1.0f, 0.8f);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
                // The background is drawn at 1.1 scale at the offsets the curves give for the
                // current BGTime. For example, at BGTime 5000 the Y offset is -50.
                spriteBatch.Draw(Background, new Vector2(bgX.Evaluate(GameManager.BGTime),
                                                            bgY.Evaluate(GameManager.BGTime)), new Rectangle(0, 0,
                                                            Background.Width, Background.Height),
                                                            Color.White, 0, Vector2.Zero, 1.1f, SpriteEffects.None, 1);
                spriteBatch.Draw(Black, new Rectangle(0,0, Background.Width, Background.Height), new Color(c));
            spriteBatch.End();

            // Drawn between the two batches, so the clouds sit above the dimmed background and
            // below the title and tables.
            screenManager.DrawBackground(graphics.GraphicsDevice, Clouds);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            // Title is centred on the background width and drawn 25 pixels shorter than its
            // texture.
            spriteBatch.Draw(Title, new Rectangle((Background.Width / 2) - (Title.Width / 2), 50, Title.Width, Title.Height - 25), Color.White);


            // The right-hand header panel changes with the selected item. All three variants are
            // sized to the infobox texture.
            switch (MenuItem)
            {
                case 0:
                    spriteBatch.Draw(besttime, new Rectangle(440, 213- offset, infobox.Width, infobox.Height), Color.White);
                    break;
                case 1:
                    spriteBatch.Draw(infobox, new Rectangle(440, 213 - offset, infobox.Width, infobox.Height), Color.White);
                    break;
                case 2:
                    spriteBatch.Draw(bestscore, new Rectangle(440, 213 - offset, infobox.Width, infobox.Height), Color.White);
                    break;
                   
            }
            // Each bar is drawn gray when unselected and white when selected. Only the selected
            // bar also draws its ten-row table.
            for (int i = 0; i < 3; i++)
            {
                if (MenuItem != i)
                {
                    switch (i)
                    {
                        case 0:
                            spriteBatch.Draw(MenuBar, new Rectangle(150, 185- offset, MenuBar.Width, MenuBar.Height), Color.Gray);
                            // MenuBarItems is split into 9 equal rows, and the source y is row ×
                            // (Height / 9). For example, a 360-pixel strip has 40-pixel rows, so
                            // submenu[0] = 6 reads from y 240.
                            spriteBatch.Draw(MenuBarItems, new Rectangle(160, 205- offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, 0, MenuBarItems.Width, MenuBarItems.Height / 9), Color.Gray);
                            spriteBatch.Draw(MenuBarItems, new Rectangle(160, 245 - offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, submenu[0] * (MenuBarItems.Height / 9), MenuBarItems.Width, MenuBarItems.Height / 9), Color.Gray);
                            break;
                        case 1:
                            spriteBatch.Draw(MenuBar, new Rectangle(150, 355- offset, MenuBar.Width, MenuBar.Height), Color.Gray);
                           spriteBatch.Draw(MenuBarItems, new Rectangle(160, 395 - offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, (MenuBarItems.Height / 9), MenuBarItems.Width, MenuBarItems.Height / 9), Color.Gray);
                            break;
                        case 2:
                            spriteBatch.Draw(MenuBar, new Rectangle(150, 507- offset, MenuBar.Width, MenuBar.Height), Color.Gray);
                            spriteBatch.Draw(MenuBarItems, new Rectangle(160, 547 - offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, 2 * (MenuBarItems.Height / 9), MenuBarItems.Width, MenuBarItems.Height / 9), Color.Gray);
                            break;
                    }
                }
                else
                {
                    switch (i)
                    {
                        case 0:
                            spriteBatch.Draw(MenuBar, new Rectangle(150, 185- offset, MenuBar.Width, MenuBar.Height), Color.White);
                            spriteBatch.Draw(MenuBarItems, new Rectangle(160, 205- offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, 0, MenuBarItems.Width, MenuBarItems.Height / 9), Color.White);
                            spriteBatch.Draw(MenuBarItems, new Rectangle(160, 245- offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, submenu[0] * (MenuBarItems.Height / 9), MenuBarItems.Width, MenuBarItems.Height / 9), Color.White);
                            spriteBatch.Draw(MenuBarArrow, new Rectangle(154, 210- offset, MenuBarArrow.Width, MenuBarArrow.Height), Color.White);

                        // Ten rows, 38 pixels apart, starting at y 228 once the offset is applied.
                        // Row j = 9 lands at y 570.
                        for (int j = 0; j < 10; j++)
                        {
                            int scoreNumber = j + 1;
                            // Maps the selector's rows 4..8 onto difficulty indexes 0..4.
                            int difficultyItem = submenu[0] - 4;
                            spriteBatch.DrawString(scores, "#" + scoreNumber, new Vector2(477, 253 + (j * 38) - offset), Color.White);
                            spriteBatch.DrawString(scores, GameManager.highScores.finalScores.Difficulty[difficultyItem].loadedBestTime[j].Name, new Vector2(545, 253 + (j * 38) - offset), Color.White);


                            // Minutes and seconds are zero-padded to two digits, but milliseconds
                            // are not. For example, 1 min 5 s 30 ms shows as 01:05:30, while 1 min
                            // 5 s 5 ms shows as 01:05:5.
                            TimeSpan2 TT = GameManager.highScores.finalScores.Difficulty[difficultyItem].loadedBestTime[j].Time;
                            string BestM;
                            string BestS;
                            BestM = TT.Minutes.ToString();
                            BestS = TT.Seconds.ToString();
                            if (TT.Minutes.ToString().Length <= 1)
                                BestM = "0" + TT.Minutes.ToString();
                            if (TT.Seconds.ToString().Length <= 1)
                                BestS = "0" + TT.Seconds.ToString();
                            string Faster = BestM + ":" + BestS + ":" + TT.Milliseconds.ToString();

                            spriteBatch.DrawString(scores, Faster, new Vector2(790, 253 + (j * 38) - offset), Color.White);
                            // The date is formatted with ToShortDateString, so its layout follows
                            // the current culture.
                            spriteBatch.DrawString(scores, GameManager.highScores.finalScores.Difficulty[difficultyItem].loadedBestTime[j].TimeStamp.ToShortDateString(), new Vector2(973, 253 + (j * 38) - offset), Color.White);
                        }
                        break;
                        case 1:
                            spriteBatch.Draw(MenuBar, new Rectangle(150, 355- offset, MenuBar.Width, MenuBar.Height), Color.White);
                            spriteBatch.Draw(MenuBarItems, new Rectangle(160, 395- offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, (MenuBarItems.Height / 9), MenuBarItems.Width, MenuBarItems.Height / 9), Color.White);

                            for (int j = 0; j < 10; j++)
                            {
                                // An arcade row flashes when it matches either current player's
                                // score and gamer tag. Player 2's check runs second, but both set
                                // the same colour.
                                Color col = Color.White;
                                if (GameManager.Player1.Score == GameManager.highScores.finalScores.loadedArcadeHighestScore[j].Score && GameManager.Player1.GamerTag == GameManager.highScores.finalScores.loadedArcadeHighestScore[j].Name)
                                {
                                    // Highlighting applies only while viewing the table named by
                                    // HighlightMenu. The flash colour has red at 0 and green, blue
                                    // and alpha following Blink.
                                    if (MenuItem == GameManager.HighlightMenu)
                                        col = new Color(new Vector4(0.0f, Blink, Blink, Blink));
                                }
                                //2 player mode
                                if (GameManager.Player2.Score == GameManager.highScores.finalScores.loadedArcadeHighestScore[j].Score && GameManager.Player2.GamerTag == GameManager.highScores.finalScores.loadedArcadeHighestScore[j].Name)
                                {
                                    if (MenuItem == GameManager.HighlightMenu)
                                        col = new Color(new Vector4(0.0f, Blink, Blink, Blink));
                                }

                                int scoreNumber = j + 1;
                                spriteBatch.DrawString(scores, "#" + scoreNumber, new Vector2(477, 253 + (j * 38) - offset), col);
                                spriteBatch.DrawString(scores, GameManager.highScores.finalScores.loadedArcadeHighestScore[j].Name, new Vector2(545, 253 + (j * 38) - offset), col);
                                spriteBatch.DrawString(scores, GameManager.highScores.finalScores.loadedArcadeHighestScore[j].Level.ToString(), new Vector2(820, 253 + (j * 38) - offset), col);
                                spriteBatch.DrawString(scores, GameManager.highScores.finalScores.loadedArcadeHighestScore[j].Score.ToString(), new Vector2(900, 253 + (j * 38) - offset), col);
                            }
                            break;
                        case 2:
                            spriteBatch.Draw(MenuBar, new Rectangle(150, 507- offset, MenuBar.Width, MenuBar.Height), Color.White);
                            spriteBatch.Draw(MenuBarItems, new Rectangle(160, 547- offset, MenuBarItems.Width, MenuBarItems.Height / 9), new Rectangle(0, 2 * (MenuBarItems.Height / 9), MenuBarItems.Width, MenuBarItems.Height / 9), Color.White);


                            for (int j = 0; j < 10; j++)
                            {
                                Color col = Color.White;
                                // Highest-score rows are highlighted by row index rather than by
                                // name and score. A null Highlightscore never equals j, so nothing
                                // flashes after leaving the screen.
                                if (GameManager.Player1.Highlightscore == j || GameManager.Player2.Highlightscore == j)
                                {
                                    if (MenuItem == GameManager.HighlightMenu)
                                        col = new Color(new Vector4(0.0f, Blink, Blink, Blink));
                                }
                                
                                int scoreNumber = j + 1;
                                spriteBatch.DrawString(scores, "#" + scoreNumber, new Vector2(477, 253 + (j * 38) - offset), col);
                                spriteBatch.DrawString(scores, GameManager.highScores.finalScores.loadedHighestScores[j].Name, new Vector2(545, 253 + (j * 38) - offset), col);
                                spriteBatch.DrawString(scores, GameManager.highScores.finalScores.loadedHighestScores[j].Level.ToString(), new Vector2(795, 253 + (j * 38) - offset), col);
                                spriteBatch.DrawString(scores, GameManager.highScores.finalScores.loadedHighestScores[j].Score.ToString(), new Vector2(896, 253 + (j * 38) - offset), col);
                            }
                            
                            break;
                    }
                }
            }


            // The press-B prompt is centred at y 620 and keeps full red while green, blue and
            // alpha follow Blink, so it pulses with the highlighted rows.
            spriteBatch.Draw(pressb, new Rectangle((Background.Width / 2) - (pressb.Width / 2), 620, pressb.Width, pressb.Height), new Color(new Vector4(1.0f, Blink, Blink, Blink)));

            spriteBatch.End();
        }
    }
}
