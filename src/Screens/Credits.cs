/*
 * Shows the credits screen: a slowly drifting, dimmed background, a cloud layer, the credits image
 * and a blinking prompt. Back, B, Y, X or Start returns to the main menu. SetFocus must run with
 * focus before Draw2D, because it creates the SpriteBatch and loads every texture. Update advances
 * the shared background clock and the blink value, and Draw2D reads both each frame.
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
    public class Credits : Screen
    {
        #region Declarations

        ScreenManager screenManager;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        float PadTime = 0;

        int FlashTime = 1500;
        float Blink = 1.0f;

        float Flashing = 0;

        Texture2D Title;
        Texture2D Black;
        Texture2D Clouds;

        Texture2D pressb;

        Texture2D Background;

        /// <summary>
        /// The two curves form a 15-second loop. x drifts to -50 at 8 s and back by 15 s, while y
        /// reaches -50 at 5 s and returns, so x and y peak at different times.
        /// </summary>
        Curve bgX = new Curve();
        Curve bgY = new Curve();

        #endregion

        #region Initialization

        public Credits(ScreenManager _screenManager)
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
                // Any earlier batch is disposed before a new one is created, because focus can be
                // gained more than once.
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);

                Title = Content.Load<Texture2D>("Menus/credits");

                // The prompt image comes from a folder named after the default language.
                pressb = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage.ToString() + "/pressb");

                Background = Content.Load<Texture2D>("Menus/Background");

                Black = Content.Load<Texture2D>("Black");
                Clouds = Content.Load<Texture2D>("Menus/clouds");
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

                // Checks all four pads; Back, B, Y, X or Start on any of them plays the menuWrong
                // sound and requests the main menu.
                for (int i = 0; i < 4; i++)
                {
                    if (inputManager.IsBackButtonPressed(i) || inputManager.IsBButtonPressed(i) || inputManager.IsYButtonPressed(i) ||
                        inputManager.IsXButtonPressed(i) || inputManager.IsStartButtonPressed(i))
                    {
                        GameManager.audioManager.PlaySound(GameManager.audioManager.menuWrong);
                        screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1.0f);
                    }
                }

                inputManager.EndInputProcessing();
            }
        }

        public override void Update()
        {
            // BGTime lives on GameManager, so the background position carries over between screens
            // that use it. It wraps after 15000 ms to match the length of the curves.
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;

            if (GameManager.BGTime > 15000)
            {
                GameManager.BGTime = 0;
            }

            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }

            // Flashing counts from 0 to 1500 ms and wraps. During the first 750 ms Blink falls by
            // 0.01 per Update and then rises, and the clamps below keep it between 0 and 1. The
            // step is per Update, not per millisecond.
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

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend,SpriteSortMode.Immediate,SaveStateMode.SaveState);

            // The background is placed at the curve offsets and scaled by 1.1, which adds 10% to
            // its width and height around the shift. A black overlay at 80% alpha then dims it.
            spriteBatch.Draw(Background, new Vector2(
                bgX.Evaluate(GameManager.BGTime), bgY.Evaluate(GameManager.BGTime)), 
                new Rectangle(0, 0, Background.Width, Background.Height), Color.White, 
                0, Vector2.Zero, new Vector2(1.1f, 1.1f), SpriteEffects.None, 1.0f);

            spriteBatch.Draw(Black, new Rectangle(0,0,Background.Width, Background.Height),
                new Color(new Vector4(1, 1, 1, 0.8f)));

            spriteBatch.End();

            #endregion
            
            screenManager.DrawBackground(graphics.GraphicsDevice, Clouds);

            #region 2D Draw

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            // Horizontal centring treats Background.Width as the screen width; with a 1280-wide
            // background and a 600-wide title the x is 340. The title is drawn 25 pixels shorter
            // than its texture.
            spriteBatch.Draw(Title, new Rectangle((Background.Width >> 1) - (Title.Width >> 1), 50, Title.Width, Title.Height - 25), Color.White);

            // The tint (1, Blink, Blink, Blink) keeps red at full but fades green, blue and alpha
            // together, so the prompt pulses.
            spriteBatch.Draw(pressb, 
                new Rectangle((Background.Width >> 1) - (pressb.Width >> 1), 625, pressb.Width, pressb.Height),
                new Color(new Vector4(1, Blink, Blink, Blink)));

            spriteBatch.End();

            #endregion
        }

        #endregion
    }
}
