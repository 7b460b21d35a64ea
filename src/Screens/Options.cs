/*
 * Shows the audio options screen, with two rows for sound-effect volume and music volume, each set
 * to a level from 0 to 5. Input is read from all four gamepads every unpaused frame. Up and down
 * move the highlight with wraparound, and left and right change the highlighted level. Each change
 * is written straight into GameOptions.gameOptions and applied through SetVolume. Pressing B saves
 * the options; B or Back then returns to the game screen if the player came from a game, otherwise
 * to the main menu. SetFocus must run before Draw2D, because it creates the sprite batch and loads
 * every texture.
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
using Sudoku.Helpers;

using Sudoku.Managers;

namespace Sudoku.Screens
{
    public class Options : Screen
    {
        ScreenManager screenManager;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;

        /// <summary>
        /// Milliseconds since the last stick-driven or D-pad move; it limits how fast a held
        /// thumbstick repeats.
        /// </summary>
        float PadTime = 0;
        /// <summary>
        /// Flashing counts through a FlashTime cycle of 1500 ms, and Blink is the fade value for
        /// the press-B prompt (see Update).
        /// </summary>
        float Blink = 1, Flashing = 0;
        int FlashTime = 1500;

        Texture2D Title;
        Texture2D pressb;
        Texture2D CreateGameMenuItems;
        Texture2D Background;
        Texture2D Cursor;
        Texture2D Black;
        Texture2D MenuBar;
        Texture2D MenuBarArrow;
        Texture2D MenuBarItems;
        Texture2D Clouds;

        /// <summary>
        /// Background drift offsets, read at GameManager.BGTime. Update wraps BGTime at 15000 ms,
        /// which matches the last key of both curves, so the loop has no jump.
        /// </summary>
        Curve bgX = new Curve();
        Curve bgY = new Curve();

        /// <summary>
        /// The highlighted row, kept at 0 or 1 by the wraparound in ProcessInput.
        /// </summary>
        int MenuItem;

        /// <summary>
        /// Level of each row from 0 to 5, with row 0 for effects and row 1 for music. The value
        /// also selects one of the six frames of MenuBarItems.
        /// </summary>
        int[] submenu = new int[3];

        public Options(ScreenManager _screenManager)
        {
            screenManager = _screenManager;
            // X reaches -50 at 8000 ms and Y reaches -50 earlier, at 5000 ms, and both return to 0
            // at 15000 ms. Because the axes are out of step, the background traces a loop rather
            // than a straight line.
            bgX.Keys.Add(new CurveKey(0, 0));
            bgX.Keys.Add(new CurveKey(8000, -50));
            bgX.Keys.Add(new CurveKey(15000, 0));
            bgY.Keys.Add(new CurveKey(0, 0));
            bgY.Keys.Add(new CurveKey(5000, -50));
            bgY.Keys.Add(new CurveKey(15000, 0));
        }

        public override void SetFocus(Microsoft.Xna.Framework.Content.ContentManager Content, Boolean focus, GraphicsDeviceManager _graphics)
        {
            graphics = _graphics;
            // Content is reloaded each time the screen gains focus. The localized textures come
            // from a folder named after GameManager.defaultLanguage, so a language change shows
            // the next time this screen opens.
            if (focus == true)
            {
                // The previous batch is disposed before a new one is created, so repeated focus
                // changes do not accumulate batches.
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
                font = Content.Load<SpriteFont>("Fonts/Cartoon");

                pressb = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage.ToString() + "/pressb");

                MenuBar = Content.Load<Texture2D>("Menus/MenuBar");
                MenuBarArrow = Content.Load<Texture2D>("Menus/MenuBar_arrows");
                MenuBarItems = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage.ToString() + "/AudioMenuBarItems");
                Title = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage.ToString() + "/gameoptions");
                CreateGameMenuItems = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage.ToString() + "/OptionsMenuItems");
                Background = Content.Load<Texture2D>("Menus/Background");

                Cursor = Content.Load<Texture2D>("Menus/Cursor");
                Black = Content.Load<Texture2D>("Black");

                Clouds = Content.Load<Texture2D>("Menus/clouds");

                MenuItem = 0;

                // The stored volumes seed the rows, so the bars open at the saved levels.
                submenu[0] = GameOptions.gameOptions.effectVolume;
                submenu[1] = GameOptions.gameOptions.musicVolume;
            }
        }

        public override void ProcessInput(InputManager inputManager)
        {
            // While paused, no input is read and PadTime does not advance.
            if (GameManager.isPaused == false)
            {
                inputManager.BeginInputProcessing();
                // PadTime grows once per frame, before the per-pad loop, so all four pads share
                // one repeat timer.
                PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                for (int i = 0; i < 4; i++)
                {
                    // Saving happens here, before the exit check later in the same iteration
                    // switches to another screen.
                    if (inputManager.IsBButtonPressed(i))
                    {
                        GameOptions.WriteOptions();
                    }
                    if (inputManager.IsButtonPressedDPadDown(i))
                    {
                        // Down wraps from row 1 back to row 0, and up below wraps from row 0 to
                        // row 1.
                        if (MenuItem < 1)
                        {
                            MenuItem++;
                        }
                        else
                        {
                            MenuItem = 0;
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        // D-pad presses act at once but also reset PadTime, so a stick push right
                        // after one must wait GameOptions.PadDelay.
                        PadTime = 0;
                    }
                    if (inputManager.IsButtonPressedDPadUp(i))
                    {
                        if (MenuItem > 0)
                        {
                            MenuItem--;
                        }
                        else
                        {
                            MenuItem = 1;
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        PadTime = 0;
                    }

                    GamePadThumbSticks tempThumb = inputManager.currentState.padState[i].ThumbSticks;
                    // The stick moves the highlight only once PadTime exceeds
                    // GameOptions.PadDelay, so a held stick steps once per delay instead of once
                    // per frame.
                    if (tempThumb.Left.Y > 0.5f && PadTime > GameOptions.PadDelay)
                    {
                        if (MenuItem > 0)
                        {
                            MenuItem--;
                        }
                        else
                        {
                            MenuItem = 1;
                        }
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
                        PadTime = 0;
                    }
                    if (inputManager.currentState.padState[i].ThumbSticks.Left.Y < -0.5f && PadTime > GameOptions.PadDelay)
                    {
                        if (MenuItem < 1)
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
                    // Called for every pad on every unpaused frame, so the selected level is
                    // copied into GameOptions and SetVolume runs even when there is no input.
                    ProcessSubMenuInput(inputManager, i);
                    if (inputManager.IsBackButtonPressed(i) || inputManager.IsBButtonPressed(i))
                    {
                        // returnToGame is cleared before the switch, so a later visit to this
                        // screen from the menu leads back to the main menu.
                        if (GameManager.GameSaver.CurrentGameState.returnToGame)
                        {
                            GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                            GameManager.GameSaver.CurrentGameState.returnToGame = false;
                            screenManager.SetNextScreen(ScreenManager.ScreenType.gameScreen, Vector4.Zero, 1);
                        }
                        else
                        {
                            GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                            screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1);
                        }
                    }
                }
                inputManager.EndInputProcessing();
            }
        }

        private void ProcessSubMenuInput(InputManager inputManager, int i)
        {
            // Row 0 drives effectVolume and row 1 drives musicVolume; the new level is applied at
            // once, so the player hears it before leaving.
            switch (MenuItem)
            {
                case 0:
                    {
                            subMenuChange(0, inputManager, i);
                            GameOptions.gameOptions.effectVolume = submenu[0];
                            GameManager.audioManager.SetVolume();
                            break;
                    }
                case 1:
                    {
                            subMenuChange(1, inputManager, i);
                            GameOptions.gameOptions.musicVolume = submenu[1];
                            GameManager.audioManager.SetVolume();                         
                            break;
                    }
                case 2:
                    {
                            subMenuChange(2, inputManager, i);
                            break;
                    }
            }
        }

        /// <summary>
        /// Moves one row's level by one step, clamped to the range 0 to 5. For example, at 5 a
        /// right press keeps it at 5 but still plays subMenuMove, and at 2 a left press gives 1.
        /// </summary>
        private void subMenuChange(int Menu, InputManager inputManager, int i)
        {
            if (inputManager.IsButtonPressedDPadRight(i))
            {
                if (submenu[Menu] < 5)
                {
                    submenu[Menu] = submenu[Menu] + 1;
                }
                else
                {
                    submenu[Menu] = 5;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
            }
            if (inputManager.IsButtonPressedDPadLeft(i))
            {
                
                if (submenu[Menu] > 0)
                {
                    submenu[Menu] = submenu[Menu] - 1;
                }
                else
                {
                    submenu[Menu] = 0;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
            }
            GamePadThumbSticks tempThumb = inputManager.currentState.padState[i].ThumbSticks;
            // The stick shares PadTime with vertical navigation, so a sideways push straight after
            // an up or down move also waits for the delay.
            if (tempThumb.Left.X > 0.5f && PadTime > GameOptions.PadDelay)
            {
                if (submenu[Menu] < 5)
                {
                    submenu[Menu] = submenu[Menu] + 1;
                }
                else
                {
                    submenu[Menu] = 5;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                PadTime = 0;
            }
            if (inputManager.currentState.padState[i].ThumbSticks.Left.X < -0.5f && PadTime > GameOptions.PadDelay)
            {
                if (submenu[Menu] > 0)
                {
                    submenu[Menu] = submenu[Menu] - 1;
                }
                else
                {
                    submenu[Menu] = 0;
                }
                GameManager.audioManager.PlaySound(GameManager.audioManager.subMenuMove);
                PadTime = 0;
            }
        }

        public override void Update()
        {
            // BGTime is held in GameManager and is not reset in SetFocus, so the drift continues
            // from its current position when this screen opens.
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            if (GameManager.BGTime > 15000)
            {
                GameManager.BGTime = 0;
            }
            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }

            // Flashing rises by the elapsed milliseconds until it reaches FlashTime, then restarts
            // at 0. Blink falls by 0.01 per update in the first 750 ms and rises for the rest of
            // the cycle, so how far it swings depends on the number of updates rather than on
            // time.
            if (Flashing < FlashTime)
            {
                Flashing += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                Flashing = 0;
            }
            if (Flashing < FlashTime / 2)
            {
                Blink -= 0.01f;
            }
            else
            {
                Blink += 0.01f;
            }
        }

        public override void Draw2D()
        {
            int YPosition = 350;
            // Clears both the colour target and the stencil before any drawing.
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.Stencil, Color.Black, 1.0f, 0);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
            // The background is drawn at 1.1 scale and shifted by the curve values, then covered
            // by Black at 0.8 alpha to dim it.
            spriteBatch.Draw(Background, new Vector2(bgX.Evaluate(GameManager.BGTime), bgY.Evaluate(GameManager.BGTime)),
                             new Rectangle(0, 0, Background.Width, Background.Height), Color.White, 0, Vector2.Zero,
                             new Vector2(1.1f, 1.1f), SpriteEffects.None, 1);
            spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height), new Color(new Vector4(1, 1, 1, 0.8f)));
            spriteBatch.End();

            // ScreenManager draws the clouds between the two sprite batches, so they appear above
            // the dimmed background and below the menu.
            screenManager.DrawBackground(graphics.GraphicsDevice, Clouds);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
            // Centred horizontally: x = Background.Width / 2 - Title.Width / 2.
            spriteBatch.Draw(Title, new Rectangle((Background.Width >> 1) - (Title.Width >> 1), 75, Title.Width, Title.Height), Color.White);

            // Rows sit 75 pixels apart, starting at YPosition 350. CreateGameMenuItems holds two
            // columns of labels, the left column for the highlighted look and the right for the
            // plain one, and row i takes the i-th half of the texture's height.
            for (int i = 0; i < 2; i++)
            {
                if (MenuItem != i)
                {
                    spriteBatch.Draw(CreateGameMenuItems, new Rectangle(60, YPosition - 10 + i * 75, CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 2), new Rectangle(CreateGameMenuItems.Width / 2, i * (CreateGameMenuItems.Height / 2), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 2), Color.White);
                    spriteBatch.Draw(MenuBar, new Rectangle(400, YPosition - 10 + i * 75, MenuBar.Width, MenuBar.Height), Color.Gray);
                    // MenuBarItems is cut into six equal frames; level 3, for example, selects the
                    // source rectangle starting at x = 3 * (Width / 6). Rows that are not
                    // highlighted are tinted gray.
                    spriteBatch.Draw(MenuBarItems, new Rectangle(475, YPosition + i * 75, MenuBarItems.Width / 6, MenuBarItems.Height), new Rectangle((submenu[i] * (MenuBarItems.Width / 6)), 0, MenuBarItems.Width / 6, MenuBarItems.Height), Color.Gray);
                }
                else
                {
                    spriteBatch.Draw(CreateGameMenuItems, new Rectangle(60, YPosition - 10 + i * 75, CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 2), new Rectangle(0, i * (CreateGameMenuItems.Height / 2), CreateGameMenuItems.Width / 2, CreateGameMenuItems.Height / 2), Color.White);
                    spriteBatch.Draw(MenuBar, new Rectangle(400, YPosition - 10 + i * 75, MenuBar.Width, MenuBar.Height), Color.White);
                    // Only the highlighted row gets the arrow overlay, drawn over the bar in the
                    // same rectangle.
                    spriteBatch.Draw(MenuBarArrow, new Rectangle(400, YPosition - 10 + i * 75, MenuBar.Width, MenuBar.Height), Color.White);
                    spriteBatch.Draw(MenuBarItems, new Rectangle(475, YPosition + i * 75, MenuBarItems.Width / 6, MenuBarItems.Height), new Rectangle((submenu[i] * (MenuBarItems.Width / 6)), 0, MenuBarItems.Width / 6, MenuBarItems.Height), Color.White);
                }
            }
            // The prompt keeps red at 1 and uses Blink for green, blue and alpha, so as Blink
            // drops the prompt shifts toward red and fades.
            spriteBatch.Draw(pressb, new Rectangle((Background.Width >> 1) - (pressb.Width >> 1), 625, pressb.Width, pressb.Height), new Color(new Vector4(1, Blink, Blink, Blink)));
            spriteBatch.End();
        }
    }
}
