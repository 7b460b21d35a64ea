/*
 * Pages through six how-to-play images, advancing one page per press of A, and starts a game after
 * the last page. Back, B, Y, X or Start returns to the main menu. SetFocus creates the
 * SpriteBatch, loads all textures and restarts at the first page, so it must run with focus before
 * drawing. Update drives the shared background clock and the prompt's blink, and ProcessInput
 * moves CurrentMenu. Draw2D picks the page and the prompt from CurrentMenu over the same drifting
 * background as the credits screen.
 */
using Sudoku.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Sudoku.Managers;

namespace Sudoku.Screens
{
    public class Tutorial : Screen
    {
        #region Declarations

        ScreenManager screenManager;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        float PadTime = 0;

        int FlashTime = 1500;
        float Blink = 1.0f;

        float Flashing = 0;

        /// <summary>
        /// Current page, 0 to 5, in this order: sudoku, freeplay, timed, arcade, firstton,
        /// controls. Draw2D shows no page for any other value.
        /// </summary>
        int CurrentMenu = 0;

        Texture2D howtoplay_arcade;
        Texture2D howtoplay_firstton;
        Texture2D howtoplay_freeplay;
        Texture2D howtoplay_sudoku;
        Texture2D howtoplay_timed;
        Texture2D howtoplay_controls;
        Texture2D pressa_cont;
        Texture2D pressa_start;
        Texture2D Background;
        Texture2D Black;
        Texture2D Clouds;

        /// <summary>
        /// Same 15-second drift as the credits screen. Both screens evaluate their curves at the
        /// shared BGTime, so the background continues smoothly when switching between them.
        /// </summary>
        Curve bgX = new Curve();
        Curve bgY = new Curve();

        #endregion

        #region Initialization

        public Tutorial(ScreenManager _screenManager)
        {
            screenManager = _screenManager;

            bgX.Keys.Add(new CurveKey(0, 0));
            bgX.Keys.Add(new CurveKey(8000, -50));
            bgX.Keys.Add(new CurveKey(15000, 0));

            bgY.Keys.Add(new CurveKey(0, 0));
            bgY.Keys.Add(new CurveKey(5000, -50));
            bgY.Keys.Add(new CurveKey(15000, 0));
        }

        public override void SetFocus(ContentManager Content, bool focus, GraphicsDeviceManager _graphics)
        {
            graphics = _graphics;

            if (focus)
            {
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);

                howtoplay_arcade = Content.Load<Texture2D>("Tutorial/howtoplay_arcade");
                howtoplay_firstton = Content.Load<Texture2D>("Tutorial/howtoplay_firstton");
                howtoplay_freeplay = Content.Load<Texture2D>("Tutorial/howtoplay_freeplay");
                howtoplay_sudoku = Content.Load<Texture2D>("Tutorial/howtoplay_sudoku");
                howtoplay_timed = Content.Load<Texture2D>("Tutorial/howtoplay_timed");
                howtoplay_controls = Content.Load<Texture2D>("Tutorial/howtoplay_controls");
                // Prompt images load from a folder named after the default language; pressa_start
                // appears only on the last page.
                pressa_cont = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage.ToString() + "/pressa_cont");
                pressa_start = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage.ToString() + "/pressa_sing");

                Background = Content.Load<Texture2D>("Menus/Background");
                Black = Content.Load<Texture2D>("Black");
                Clouds = Content.Load<Texture2D>("Menus/clouds");

                // Each time the screen gains focus, the tutorial restarts from the first page.
                CurrentMenu = 0;
            }
        }

        #endregion

        #region ProcessInput and Update

        public override void ProcessInput(InputManager inputManager)
        {
            if (!GameManager.isPaused)
            {
                inputManager.BeginInputProcessing();

                PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;

                // Every pad is checked in one pass, so the same button on two pads in one update
                // acts twice. For example, A on pads 0 and 1 while on page 2 moves to page 4.
                for (int i = 0; i < 4; i++)
                {
                    if (inputManager.IsBackButtonPressed(i) || inputManager.IsBButtonPressed(i) || inputManager.IsYButtonPressed(i) ||
                        inputManager.IsXButtonPressed(i) || inputManager.IsStartButtonPressed(i))
                    {
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                        screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1.0f);
                    }

                    // A advances until page 5. Pressing it on page 5 plays the menuWrong sound and
                    // requests the game screen instead, so CurrentMenu never passes 5.
                    if (inputManager.IsAButtonPressed(i))
                    {
                        if (CurrentMenu < 5)
                        {
                            CurrentMenu++;
                        }
                        else
                        {
                            GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                            screenManager.SetNextScreen(ScreenManager.ScreenType.gameScreen, Vector4.Zero, 1.0f);
                        }
                    }
                }

                inputManager.EndInputProcessing();
            }
        }

        public override void Update()
        {
            // BGTime wraps at 15000 ms, the length of the curves, and is shared with the other
            // screens that draw this background.
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;

            if (GameManager.BGTime > 15000)
            {
                GameManager.BGTime = 0;
            }

            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }

            // Blink falls by 0.01 per Update through the first 750 ms of each 1500 ms cycle and
            // rises through the rest. At 60 updates a second it moves about 0.45 each way, and the
            // clamps hold it between 0 and 1.
            if (Flashing < FlashTime)
            {
                Flashing += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                Flashing = 0;
            }

            if (Flashing < (FlashTime >> 1))
            {
                Blink -= 0.01f;
            }
            else
            {
                Blink += 0.01f;
            }

            if (Blink > 1)
            {
                Blink = 1;
            }

            if (Blink < 0)
            {
                Blink = 0;
            }
        }

        #endregion

        #region Draw

        public override void Draw2D()
        {
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, (int)0);

            #region Parallax Draw

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            // The background is drawn at the curve offsets and scaled by 1.1, then covered by
            // black at 80% alpha to dim it before the cloud layer.
            spriteBatch.Draw(Background, new Vector2(
                bgX.Evaluate(GameManager.BGTime), bgY.Evaluate(GameManager.BGTime)),
                new Rectangle(0, 0, Background.Width, Background.Height), Color.White,
                0, Vector2.Zero, new Vector2(1.1f, 1.1f), SpriteEffects.None, 1.0f);

            spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                new Color(new Vector4(1, 1, 1, 0.8f)));

            spriteBatch.End();

            #endregion

            // The screen manager draws the clouds between the two sprite batches, so they lie
            // above the dimmed background and below the page.
            screenManager.DrawBackground(graphics.GraphicsDevice, Clouds);

            #region 2D Draw

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            // Every page is centred on the background's midpoint but sized from howtoplay_sudoku,
            // so each page texture is drawn at that texture's width and height. A 1000 by 500
            // sudoku page on a 1280 by 720 background lands at (140, 110).
            if (CurrentMenu == 0)
            {
                spriteBatch.Draw(howtoplay_sudoku,
                    new Rectangle((Background.Width >> 1) - howtoplay_sudoku.Width / 2,
                        (Background.Height >> 1) - howtoplay_sudoku.Height / 2,
                        howtoplay_sudoku.Width, howtoplay_sudoku.Height), Color.White);
            }
            else if (CurrentMenu == 1)
            {
                spriteBatch.Draw(howtoplay_freeplay,
                    new Rectangle((Background.Width >> 1) - howtoplay_sudoku.Width / 2,
                        (Background.Height >> 1) - howtoplay_sudoku.Height / 2,
                        howtoplay_sudoku.Width, howtoplay_sudoku.Height), Color.White);
            }
            else if (CurrentMenu == 2)
            {
                spriteBatch.Draw(howtoplay_timed,
                    new Rectangle((Background.Width >> 1) - howtoplay_sudoku.Width / 2,
                        (Background.Height >> 1) - howtoplay_sudoku.Height / 2,
                        howtoplay_sudoku.Width, howtoplay_sudoku.Height), Color.White);
            }
            else if (CurrentMenu == 3)
            {
                spriteBatch.Draw(howtoplay_arcade,
                    new Rectangle((Background.Width >> 1) - howtoplay_sudoku.Width / 2,
                        (Background.Height >> 1) - howtoplay_sudoku.Height / 2,
                        howtoplay_sudoku.Width, howtoplay_sudoku.Height), Color.White);
            }
            else if (CurrentMenu == 4)
            {
                spriteBatch.Draw(howtoplay_firstton,
                    new Rectangle((Background.Width >> 1) - howtoplay_sudoku.Width / 2,
                        (Background.Height >> 1) - howtoplay_sudoku.Height / 2,
                        howtoplay_sudoku.Width, howtoplay_sudoku.Height), Color.White);
            }
            else if (CurrentMenu == 5)
            {
                spriteBatch.Draw(howtoplay_controls,
                    new Rectangle((Background.Width >> 1) - howtoplay_sudoku.Width / 2,
                        (Background.Height >> 1) - howtoplay_sudoku.Height / 2,
                        howtoplay_sudoku.Width, howtoplay_sudoku.Height), Color.White);
            }

            //Continue!
            if (CurrentMenu == 5)
            {
                // The last page prompts the player to start a game, and the others prompt them to
                // continue. Both prompts are centred at y 625 and pulse with the same red-biased
                // tint.
                spriteBatch.Draw(pressa_start,
                    new Rectangle((Background.Width >> 1) - (pressa_start.Width >> 1), 625, pressa_start.Width, pressa_start.Height),
                    new Color(new Vector4(1, Blink, Blink, Blink)));
            }
            else
            {
                spriteBatch.Draw(pressa_cont,
                    new Rectangle((Background.Width >> 1) - (pressa_cont.Width >> 1), 625, pressa_cont.Width, pressa_cont.Height),
                    new Color(new Vector4(1, Blink, Blink, Blink)));
            }

            spriteBatch.End();

            #endregion
        }

        #endregion
    }
}
