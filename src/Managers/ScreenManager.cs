/*
 * Owns every game screen, switches between them with a timed fade through a colour, and draws the
 * shared blurred background. SetNextScreen records a pending screen and restarts the fade timer.
 * Update counts the timer down and, at the halfway mark, hands focus to the pending screen. Draw
 * overlays a full-screen quad whose alpha rises to that midpoint and falls after it, so the swap
 * happens while the screen is darkest. Update also runs a trial countdown that forces the upsell
 * screen, and acts on the exit flag set by the message-box callbacks, which also score or save the
 * game being left.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Windows;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Sudoku.Managers
{
    public class ScreenManager : IDisposable
    {
        /// <summary>
        /// Values index the screens list, so their order must match the order screens are added in
        /// the constructor.
        /// </summary>
        public enum ScreenType { MainMenu, SinglePlayerMenu, MultiPlayer, gameScreen, Options, Highscores, Credits, Tutorial, UpSell };
        private List<Sudoku.Helpers.Screen> screens;
        private Sudoku.Helpers.Screen current, next;

        private RenderTarget2D colorRT, PostRT;

        /// <summary>
        /// Seconds left in the current transition; above zero means a fade overlay is drawn.
        /// </summary>
        public float fade;
        private float fadeTime = 1f;
        /// <summary>
        /// Only the W component changes per frame, set in Draw from the fade progress.
        /// </summary>
        private Vector4 fadeColor = Vector4.One;
        private Texture2D fader;

        Microsoft.Xna.Framework.Game game = null;
        ContentManager Content = null;
        GraphicsDeviceManager graphics = null;
        InputManager inputManager = null;
        SpriteBatch spriteBatch = null;

        Effect blurEffect;
        VertexDeclaration vertexDeclaration;
        VertexBuffer vertexBuffer;
        int sizeX, sizeY;
        Vector2 pixelSize;
        Matrix viewProjection;
        EffectParameter paramWorldViewProjection, paramColorMap, paramColor, paramPixelSize;

        float backgroundTime;
        SpriteFont font;
        bool triggeredUpSell;

        public bool GameExiting = false;

        private bool isDisposed = false;

        public ScreenManager(Microsoft.Xna.Framework.Game _game, ContentManager _Content, GraphicsDeviceManager _graphics)
        {
            game = _game;
            Content = _Content;
            graphics = _graphics;
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);

            fader = Content.Load<Texture2D>("Black");

            font = Content.Load<SpriteFont>(@"Fonts/Arial");

            if (graphics == null)
                throw new ArgumentNullException("gd");

            blurEffect = Content.Load<Effect>("Blur");
            sizeX = 512;
            sizeY = 512;

            paramWorldViewProjection = blurEffect.Parameters["g_WorldViewProj"];
            paramColorMap = blurEffect.Parameters["g_ColorMap"];
            paramColor = blurEffect.Parameters["g_Color"];
            paramPixelSize = blurEffect.Parameters["g_PixelSize"];
            // One texel step for a 512 by 512 map, 1/512 each way, handed to the blur effect.
            pixelSize = new Vector2(1f / sizeX, 1f / sizeY);
            // Y runs up from 0 at the bottom to sizeY at the top, which is why SetVertexData flips
            // the texture V coordinate.
            viewProjection = Matrix.CreateOrthographicOffCenter(0, sizeX, 0, sizeY, -1, 1);

            vertexBuffer = new VertexBuffer(graphics.GraphicsDevice, typeof(VertexPositionTexture), 6, BufferUsage.WriteOnly);
            vertexDeclaration = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionTexture.VertexElements);

            SetVertexData();


            screens = new List<Sudoku.Helpers.Screen>();
            inputManager = new InputManager();
            // Added in ScreenType order, so ScreenType.UpSell, value 8, must be the ninth entry.
            screens.Add(new Sudoku.Screens.MainMenu(this));
            screens.Add(new Sudoku.Screens.SinglePlayerMenu(this));
            screens.Add(new Sudoku.Screens.MultiPlayerMenu(this));
            screens.Add(new Sudoku.Screens.GameScreen(this));
            screens.Add(new Sudoku.Screens.Options(this));
            screens.Add(new Sudoku.Screens.Highscores(this));
            screens.Add(new Sudoku.Screens.Credits(this));
            screens.Add(new Sudoku.Screens.Tutorial(this));
            screens.Add(new Sudoku.Screens.UpSell(this));

            // SetNextScreen sets fade to 1. Overriding it with 0.5 starts at the midpoint, so the
            // first Update hands focus to the main menu at once, and Draw begins from a near-full
            // overlay (about 1.25 * (1 - 0.01/0.5) = 1.225) that then fades out.
            SetNextScreen(ScreenType.MainMenu, Vector4.Zero, 1f);
            fade = fadeTime / 2f;
        }
        /// <summary>
        /// Exits the game
        /// </summary>
        public void Exit()
        {
            game.Exit();
        }
        /// <summary>
        /// Asks the player a question with multiple answers 
        /// </summary>
        /// <param name="player"></param>
        /// <param name="buttons"></param>
        /// <param name="dialogCaption"></param>
        /// <param name="dialogText"></param>
        /// <param name="focusButton"></param>
        /// <param name="icon"></param>
        public void ShowDialog(Microsoft.Xna.Framework.PlayerIndex player, string[] buttons, string dialogCaption, string dialogText, int focusButton, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon icon)
        {
            // Returns at once; the chosen button arrives later in ExitingMessageBox.
            Guide.BeginShowMessageBox(player, dialogCaption, dialogText, buttons, focusButton, icon, new AsyncCallback(ExitingMessageBox), null);
        }
        /// <summary>
        /// Exits the game and takes the user back to the main menu, saving their data as nessecary
        /// </summary>
        /// <param name="player"></param>
        /// <param name="buttons"></param>
        /// <param name="dialogCaption"></param>
        /// <param name="dialogText"></param>
        /// <param name="focusButton"></param>
        /// <param name="icon"></param>
        public void ExitGameScreen(Microsoft.Xna.Framework.PlayerIndex player, string[] buttons, string dialogCaption, string dialogText, int focusButton, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon icon)
        {
            // The answer is handled in ExitingGameScreenMessageBox.
            Guide.BeginShowMessageBox(player, dialogCaption, dialogText, buttons, focusButton, icon, new AsyncCallback(ExitingGameScreenMessageBox), null);
        }
        /// <summary>
        /// Callback from the exiting game screen messagebox
        /// </summary>
        /// <param name="result"></param>
        public void ExitingGameScreenMessageBox(IAsyncResult result)
        {
            int? responce = Guide.EndShowMessageBox(result);
            // Button index 0 confirms. Any other answer, including null when the box is dismissed,
            // falls to the else branch and unpauses the current screen.
            if (responce == 0)
            {
                // Timed, Arcade and CoOpTimed games are scored and their save flags cleared.
                // CoOpTimed matches no inner case, so it records no high score.
                if (GameManager.winningType == (int)Managers.GameManager.WinningType.Timed || GameManager.winningType == (int)Managers.GameManager.WinningType.Arcade || GameManager.winningType == (int)Managers.GameManager.WinningType.CoOpTimed)
                {
                    GameManager.GameSaver.CurrentGameState.returnToGame = false;
                    GameManager.GameSaver.CurrentGameState.isGameSaved = false;

                    // gameMode 0 scores Player1 only and 1 scores both players; other modes score
                    // nobody.
                    switch (GameManager.gameMode)
                    {
                        case 0:
                            switch (GameManager.winningType)
                            {
                                case (int)GameManager.WinningType.Timed:
                                    GameManager.CheckHighScoreTimed(ref GameManager.Player1);
                                    break;
                                case (int)GameManager.WinningType.Arcade:
                                    GameManager.CheckHighScoreArcade(ref GameManager.Player1);
                                    break;
                            }
                            break;
                        case 1:
                            switch (GameManager.winningType)
                            {
                                case (int)GameManager.WinningType.Timed:
                                    GameManager.CheckHighScoreTimed(ref GameManager.Player1);
                                    GameManager.CheckHighScoreTimed(ref GameManager.Player2);
                                    break;
                                case (int)GameManager.WinningType.Arcade:
                                    GameManager.CheckHighScoreArcade(ref GameManager.Player1);
                                    GameManager.CheckHighScoreArcade(ref GameManager.Player2);
                                    break;
                            }
                            break;
                    }
                    // The score checks run first, so any change they make to GoToHighScoresScreen
                    // is seen here.
                    if (GameManager.GoToHighScoresScreen)
                        SetNextScreen(ScreenManager.ScreenType.Highscores, Vector4.Zero, 1.5f);
                    else
                        SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1.5f);
                }
                else
                {
                    // Every other winning type is copied into CurrentGameState and marked saved
                    // with returnToGame set, then the main menu is shown.
                    GameManager.highScores.WriteScore();
                    GameManager.GameSaver.CurrentGameState.Player1 = GameManager.Player1;
                    GameManager.GameSaver.CurrentGameState.Player2 = GameManager.Player2;
                    GameManager.GameSaver.CurrentGameState.gameMode = GameManager.gameMode;
                    GameManager.GameSaver.CurrentGameState.GameMPSel = GameManager.GameMPSel;
                    GameManager.GameSaver.CurrentGameState.Health = GameManager.Health;
                    GameManager.GameSaver.CurrentGameState.PuzzleQueueCount = GameManager.PuzzleQueueCount;
                    GameManager.GameSaver.CurrentGameState.PuzzlesNeededToWin = GameManager.PuzzlesNeededToWin;
                    GameManager.GameSaver.CurrentGameState.TimeRemaining = GameManager.TimeRemaining;
                    GameManager.GameSaver.CurrentGameState.winningType = GameManager.winningType;
                    GameManager.GameSaver.CurrentGameState.isGameSaved = true;
                    GameManager.GameSaver.CurrentGameState.returnToGame = true;

                    SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1f);
                }
            }
            else
            {
                current.ScreenPaused = false;
            }

        }
        /// <summary>
        /// Get the callback from the exit dialog box
        /// </summary>
        /// <param name="result"></param>
        public void ExitingMessageBox(IAsyncResult result)
        {
            int? responce = Guide.EndShowMessageBox(result);
            if (responce == 0)
            {
                // Only sets the flag; the next Update does the unfocus, dispose and exit.
                GameExiting = true;

            }
            else
            {
                current.ScreenPaused = false;
            }


        }
        /// <summary>
        /// Sets the next screen to be used
        /// </summary>
        /// <param name="screenType"></param>
        /// <param name="fadeColor"></param>
        /// <param name="fadeTime"></param>
        /// <returns></returns>
        public bool SetNextScreen(ScreenType screenType, Vector4 fadeColor, float fadeTime)
        {
            // A request made while another transition is pending is ignored and returns false. The
            // pending screen is cleared only when Update swaps it in.
            if (next == null)
            {
                next = screens[(int)screenType];
                this.fadeTime = fadeTime;
                this.fadeColor = fadeColor;
                // Restarting fade at the full time means the swap comes after half of fadeTime;
                // for example, 1.5 seconds gives 0.75 seconds of darkening before the new screen
                // takes focus.
                fade = this.fadeTime;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Updates the current screen
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // The trial clock counts down in milliseconds every frame, trial or not, but only acts
            // in trial mode.
            GameManager.TrialTime -= gameTime.ElapsedGameTime.TotalMilliseconds;

            // Clamped at zero, and TriggeredUpSell makes the upsell transition fire just once.
            if (Guide.IsTrialMode && GameManager.TrialTime < 0)
            {
                GameManager.TrialTime = 0;
                if (!GameManager.TriggeredUpSell)
                {
                    GameManager.TriggeredUpSell = true;
                    SetNextScreen(ScreenType.UpSell, Vector4.Zero, 1f);
                }
            }

            if (GameExiting)
            {
                // Nothing else of this Update runs on the disposed manager.
                current.SetFocus(Content, false, graphics);
                this.Dispose();
                this.Exit();
                return;
            }
            if (fade > 0)
            {
                fade -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Swaps once the fade passes its midpoint, the darkest point of the overlay. The
                // new screen gains focus before the old one loses it.
                if (next != null && fade < .5f * fadeTime)
                {
                    next.SetFocus(Content, true, graphics);
                    if (current != null)
                        current.SetFocus(Content, false, graphics);
                    current = next;
                    next = null;
                }
            }
            // The current screen still updates and reads input during a fade.
            if (current != null)
            {
                current.Update();
                current.ProcessInput(inputManager);
            }
        }
        /// <summary>
        /// Renders the current screen and any fading as need be.
        /// </summary>
        public void Draw()
        {
            // Accumulated here rather than in Update, and drives the pulse in DrawBackground.
            backgroundTime += (float)GameManager.gameTime.ElapsedGameTime.TotalSeconds;
            if (current != null)
            {
                current.Draw2D();
            }
            if (fade > 0)
            {
                // Alpha is a triangle over the fade: 0 when fade equals fadeTime, highest at the
                // midpoint, 0 again at fade 0. The 1.25 factor reaches 1 before the peak; with
                // fadeTime 1 and fade 0.6, W = 1.25 * (1 - 0.1/0.5) = 1.0.
                float f = fadeTime / 2f;
                fadeColor.W = 1.25f * (1 - Math.Abs(fade - f) / f);
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
                spriteBatch.Draw(fader, new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height), new Color(fadeColor));
                spriteBatch.End();
            }
            if (Guide.IsTrialMode && !GameManager.TriggeredUpSell)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
                // Shows whole seconds left, truncated from the millisecond count, at a fixed
                // screen position until the upsell fires.
                spriteBatch.DrawString(font, local_strings.TRIALTIMEREMAINING + ((int)(GameManager.TrialTime / 1000)).ToString() + " " + local_strings.SECONDS + "!", new Vector2(900, 650), Color.Red);
                spriteBatch.End();
            }
        }
        /// <summary>
        /// Draws the background texture with blurring effects
        /// </summary>
        /// <param name="gd"></param>
        /// <param name="texture"></param>
        public void DrawBackground(GraphicsDevice gd, Texture2D texture)
        {
            // Phase cycles from 0 to 1 every three seconds of backgroundTime.
            float a = (backgroundTime / 3f) % 1f;
            gd.RenderState.DepthBufferEnable = false;
            gd.RenderState.DepthBufferWriteEnable = false;

            // Colour is added onto what is already drawn. The two zero alpha factors leave
            // destination alpha at zero.
            gd.RenderState.AlphaBlendEnable = true;
            gd.RenderState.SourceBlend = Blend.One;
            gd.RenderState.DestinationBlend = Blend.One;
            gd.RenderState.SeparateAlphaBlendEnabled = true;
            gd.RenderState.AlphaBlendOperation = BlendFunction.Add;
            gd.RenderState.AlphaDestinationBlend = Blend.Zero;
            gd.RenderState.AlphaSourceBlend = Blend.Zero;
            // Draws two layers half a cycle apart. Each layer's brightness is a triangle wave of
            // its phase, so the two always add to 1: at a = 0.25 the first gets 0.5 and the
            // second, at phase 0.75, gets 2 - 1.5 = 0.5. Each layer grows from scale 1 to 1.4 as
            // its phase advances, so one zooming copy fades in as the other fades out.
            for (int i = 0; i < 2; i++)
            {
                float intensity;
                if (a > .5f)
                    intensity = 2 - a * 2;
                else
                    intensity = a * 2;
                Vector4 color = new Vector4(intensity, intensity, intensity, 0);

                intensity = 1f + a * .4f;
                this.RenderScreenQuad(gd, "ColorTexture", texture, color, intensity);
                a = (a + .5f) % 1f;
            }
            // Turns depth testing back on and blending off for the drawing that follows.
            gd.RenderState.DepthBufferEnable = true;
            gd.RenderState.DepthBufferWriteEnable = true;
            gd.RenderState.AlphaBlendEnable = false;
            gd.RenderState.SeparateAlphaBlendEnabled = false;
        }
        public void SetVertexData()
        {
            // Two triangles cover the 512-unit square. V is 1 at y = 0 because the projection puts
            // y = 0 at the bottom.
            VertexPositionTexture[] source = new VertexPositionTexture[6];
            source[0] = new VertexPositionTexture(new Vector3(0f, 0f, 0f), new Vector2(0f, 1f));
            source[1] = new VertexPositionTexture(new Vector3(sizeX, sizeY, 0f), new Vector2(1f, 0f));
            source[2] = new VertexPositionTexture(new Vector3(sizeX, 0f, 0f), new Vector2(1f, 1f));
            source[3] = new VertexPositionTexture(new Vector3(0f, 0f, 0f), new Vector2(0f, 1f));
            source[4] = new VertexPositionTexture(new Vector3(0f, sizeY, 0f), new Vector2(0f, 0f));
            source[5] = new VertexPositionTexture(new Vector3(sizeX, sizeY, 0f), new Vector2(1f, 0f));
            vertexBuffer.SetData<VertexPositionTexture>(source);
        }
        public void RenderScreenQuad(GraphicsDevice gd, string technique, Texture2D texture, Vector4 color, float scale)
        {
            if (gd == null)
                throw new ArgumentNullException("gd");
            gd.VertexDeclaration = vertexDeclaration;
            gd.Vertices[0].SetSource(vertexBuffer, 0, VertexPositionTexture.SizeInBytes);
            this.blurEffect.CurrentTechnique = this.blurEffect.Techniques[1];
            // Moves the quad centre (256, 256) to the origin, scales, and moves it back, so the
            // quad grows about its centre; a scale of 1.4 reaches 102.4 units past each edge.
            Matrix m = Matrix.CreateTranslation((-sizeX / 2), (-sizeY / 2), 0) * Matrix.CreateScale(scale, scale, 1f) * Matrix.CreateTranslation((sizeX / 2), (sizeY / 2), 0);
            this.paramWorldViewProjection.SetValue(m * this.viewProjection);
            this.paramPixelSize.SetValue(this.pixelSize);
            this.paramColorMap.SetValue(texture);
            this.paramColor.SetValue(color);
            this.blurEffect.CommitChanges();
            this.blurEffect.Begin(SaveStateMode.SaveState);
            this.blurEffect.CurrentTechnique.Passes[0].Begin();
            gd.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            this.blurEffect.CurrentTechnique.Passes[0].End();
            this.blurEffect.End();
            // Unbinds the declaration and vertex stream so later draws don't pick up this quad.
            gd.VertexDeclaration = null;
            gd.Vertices[0].SetSource(null, 0, 0);
        }

        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        public void UnloadContent()
        {
            if (colorRT != null)
            {
                colorRT.Dispose();
                colorRT = null;
            }
            if (PostRT != null)
            {
                PostRT.Dispose();
                PostRT = null;
            }
            // Releases every asset loaded through this ContentManager, including the textures,
            // font and effect loaded in the constructor.
            Content.Unload();
        }
        #region IDisposable Members

        public bool IsDisposed
        {
            get
            {
                return isDisposed;

            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A second call does nothing.
            if (!isDisposed)
            {
                if (disposing)
                {
                    UnloadContent();
                    vertexBuffer.Dispose();
                    vertexDeclaration.Dispose();
                    spriteBatch.Dispose();
                }

                // Indicate that the instance has been disposed.
                isDisposed = true;
            }
        }

        #endregion
    }
}
