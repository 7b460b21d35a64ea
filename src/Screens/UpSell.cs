/*
 * Trial-mode purchase prompt screen that offers the marketplace and shows a panned background with
 * the title. SetFocus with focus true must run before Draw2D, because it creates the sprite batch
 * and loads the textures that drawing uses. ProcessInput polls all four controller slots; A opens
 * the marketplace and B or Back asks through the screen manager whether to leave. Update advances
 * the background timer in GameManager, which other screens share, and hands control to the main
 * menu once the game is no longer a trial. Draw2D draws the moving background with a dark overlay,
 * then the clouds, then the title.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Sudoku.Helpers;
using Sudoku.Managers;

namespace Sudoku.Screens
{
    public class UpSell : Screen
    {

        ScreenManager screenManager;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        float PadTime = 0;
        float Blink = 1;
        float Flashing = 0;
        int FlashTime = 1500;


        Texture2D Title;
        Texture2D Black;
        Texture2D Clouds;
        Texture2D pressb;
        Texture2D Background;

        /// <summary>
        /// Horizontal and vertical offsets of the background, keyed by GameManager.BGTime in
        /// milliseconds over a 15000 ms cycle.
        /// </summary>
        Curve bgX = new Curve();
        Curve bgY = new Curve();


        public UpSell(ScreenManager _screenManager)
        {
            screenManager = _screenManager;
            // X goes from 0 to -50 at 8000 ms and returns to 0 at 15000 ms, so the image drifts up
            // to 50 pixels left and back; Y peaks at 5000 ms instead, so the drift is diagonal
            // rather than straight.
            bgX.Keys.Add(new CurveKey(0, 0));
            bgX.Keys.Add(new CurveKey(8000, -50));
            bgX.Keys.Add(new CurveKey(15000, 0));

            bgY.Keys.Add(new CurveKey(0, 0));
            bgY.Keys.Add(new CurveKey(5000, -50));
            bgY.Keys.Add(new CurveKey(15000, 0));

        }

        public override void SetFocus(ContentManager Content,  bool focus,GraphicsDeviceManager _graphics)
        {
            graphics = _graphics;
            if (focus)
            {
                GameManager.TriggeredUpSell = true;
                // Disposing the previous batch keeps repeated focus changes from piling up
                // undisposed sprite batches.
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
                // Text images come from a folder per language, while the background, black and
                // cloud textures are shared by all languages.
                Title = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/UpSell");
                pressb = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/pressb");
                Background = Content.Load<Texture2D>("Menus/Background");

                Black = Content.Load<Texture2D>("Black");
                Clouds = Content.Load<Texture2D>("Menus/clouds");
            }
        }

        public override void ProcessInput(InputManager inputManager)
        {
            if (!GameManager.isPaused)
            {
                inputManager.BeginInputProcessing();

                PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
    
                //Process Input For All Connected controllers
                for (int i = 0; i < 4; i++)
                {
                    if (inputManager.IsAButtonPressed(i))
                    {
                        try
                        {
                            // The select sound plays only if the marketplace call returns without
                            // throwing.
                            Guide.ShowMarketplace((PlayerIndex)i);
                            GameManager.audioManager.PlaySound(GameManager.audioManager.menuSelect);
                        }
                        catch
                        {
                            // Any exception from the marketplace call lands here: the game is
                            // marked paused, and that controller gets a one-button warning box
                            // asking the player to be logged in, completed through messageboxDone.
                            GameManager.isPaused = true;

                            Int32 x = i;
                            String msgTitle = local_strings.ooops;
                            String msgBody = local_strings.YouMustBeLoggedIn;
                            String[] button = { local_strings.ReturntoMenu };

                            Guide.BeginShowMessageBox((PlayerIndex)x, msgTitle, msgBody, button, 0, MessageBoxIcon.Warning, new AsyncCallback(messageboxDone), null);


                        }
                    }

                    if (inputManager.IsBButtonPressed(i) || inputManager.IsBackButtonPressed(i))
                    {
                        screenManager.ShowDialog((PlayerIndex)i, new string[] {local_strings.ReturntoXboxLive, local_strings.Cancel}, local_strings.AreYouSure, local_strings.WouldYouLikeToExit, 1, MessageBoxIcon.Alert);

                    }
                }
            
                inputManager.EndInputProcessing();
            }
        }


        public void messageboxDone(IAsyncResult result)
        {
            this.ScreenPaused = false;
        }

        public override void Update()
        {


            // Wrapping at 15000 ms matches the last key of both curves, so the pan loops without a
            // jump.
            GameManager.BGTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            if (GameManager.BGTime > 15000)
                GameManager.BGTime = 0;

            if (Guide.IsTrialMode)
            {
            }
            else
            {
                // Outside trial mode this runs on every Update, moving to the main menu with a
                // zero vector and a factor of 1.0.
                screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1.0f);
            }

            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }

            if (Flashing < FlashTime)
                Flashing += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            else
                Flashing = 0;

            if (Flashing < FlashTime / 2)
                Blink -= 0.01f;
            else
                Blink += 0.01f;

            if (Blink > 1)
                Blink = 1;

            if (Blink < 0)
                Blink = 0;
        }

        public override void Draw2D()
        {
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            
            spriteBatch.Draw(Background, new Vector2(bgX.Evaluate(GameManager.BGTime), bgY.Evaluate(GameManager.BGTime)), new Rectangle(0, 0, Background.Width, Background.Height), Color.White, 0, Vector2.Zero, new Vector2(1.1f, 1.1f), SpriteEffects.None, 1);

            // The black texture is tinted to 80% alpha over the background's area, dimming it so
            // the title stands out.
            spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height), new Color(new Vector4(1, 1, 1, 0.80f)));

            // The batch is ended so the background and overlay are done before DrawBackground
            // draws the clouds on the device, then restarted so the title lands on top.
            spriteBatch.End();
            screenManager.DrawBackground(graphics.GraphicsDevice, Clouds);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            // Title
            spriteBatch.Draw(Title, new Rectangle((Background.Width / 2) - (Title.Width / 2), 50, Title.Width, Title.Height - 25), Color.White);


            // The title is centred on the background's width; for a 1280-wide background and a
            // 600-wide title, x is 640 - 300 = 340. It is drawn 25 pixels shorter than the
            // texture, so it is slightly squashed.
            spriteBatch.End();

        }
    }
}
