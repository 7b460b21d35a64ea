using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Sudoku.Managers;

using System.Globalization;


namespace Sudoku
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class CouplesSudoku : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        ScreenManager screenManager;

        SpriteFont font;
        public CouplesSudoku()
        {
            graphics = new GraphicsDeviceManager(this);
            // Asks for a 1280 by 720 back buffer; the menu layout positions elsewhere are fixed
            // pixel values that assume this size.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            graphics.ApplyChanges();

            Components.Add(new GamerServicesComponent(this));
            Content.RootDirectory = "Content";

            // Only a culture name containing "JP" switches the string resources and the default
            // language; every other culture keeps the default set in GameManager.
            if(CultureInfo.CurrentCulture.Name.Contains("JP"))
            {
                Sudoku.local_strings.Culture = CultureInfo.CurrentCulture;
                GameManager.defaultLanguage = GameManager.Language.Japanese;
            }

            
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            screenManager = new ScreenManager(this, Content, graphics);
            font = Content.Load<SpriteFont>("Fonts/Arial");
            
            // The engine must be created before the wave and sound banks, because both take it as
            // their first argument.
            GameManager.audioManager.audioEngine = new AudioEngine("content/Audio/AudioProject.xgs");
            GameManager.audioManager.waveBank = new WaveBank(GameManager.audioManager.audioEngine, @"content/Audio/Wave Bank.xwb");
            GameManager.audioManager.soundBank = new SoundBank(GameManager.audioManager.audioEngine, @"content/Audio/Sound Bank.xsb");
            // The loops write rows 0 to 5 and columns 0 to 4, so ScoringSystem must be at least 6
            // by 5 or this throws at load.
            for (int a = 5; a >= 0; a--)
            {
                for (int b = 0; b < 5; b++)
                {
                    // Fills rows 0..5 from a = 5 down to 0, so row r uses shift 5 - r plus the
                    // column b: the value is 2 << (5 - r + b). Row 0, column 0 is 64 and row 5,
                    // column 0 is 2; each column step to the right doubles the value, so row 0,
                    // column 4 is 1024.
                    GameManager.ScoringSystem[5-a, b] = (2 << a << b);
                }
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
          
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Game logic and SearchTime only advance while the window is active and no Guide
            // overlay is up; otherwise isPaused is set so screens skip their input.
            if (IsActive && !Guide.IsVisible)
            {
                GameManager.gameTime = gameTime;
                GameManager.SearchTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                GameManager.isPaused = false;
                screenManager.Update(gameTime);
            }
            else
            {
                GameManager.isPaused = true;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {

            
            // While paused or behind the Guide the screen is cleared to black rather than drawn,
            // which matches Update not advancing any screen.
            if (IsActive && !Guide.IsVisible)
            {
               
                screenManager.Draw();
            }
            else
            {
                graphics.GraphicsDevice.Clear(Color.Black);
            }
            base.Draw(gameTime);
        }
    }
}
