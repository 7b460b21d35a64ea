/*
 * Runs one Sudoku play session as a screen. On gaining focus it loads its fonts and textures, then
 * either restores the players and mode values from GameManager.GameSaver.CurrentGameState or
 * builds a new game and gives each drawn player four Animation objects. Each frame, ProcessInput
 * works in one of three modes (the pause menu, normal play, or the end-of-game screen), Update
 * advances the timer and each player's board through ProcessGameBoard, and Draw2D paints the
 * board, profile panels and overlays in a single sprite batch. Nearly all game state is shared
 * through GameManager's static fields, chiefly gameMode (0 one player, 1 two players) and
 * winningType (0 to 5), which every method switches on. SetFocus(true) must run before the other
 * methods, because it creates the SpriteBatch, textures and animations they use, and
 * SetFocus(false) stops the players' puzzle threads.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Sudoku.Helpers;
using Sudoku.Managers;

namespace Sudoku.Screens
{
    #region def
    /// <summary>
    /// Overrides the Screen members SetFocus, ProcessInput, Update and Draw2D. Apart from textures
    /// and fonts, the class keeps only the pause-menu state (LocalGamePaused, MenuItem,
    /// CursorRotation, PadTime) and the overlay fade. Scores, timers, health and the two players
    /// live in GameManager, and every method reads and writes them there directly.
    /// </summary>
    public class GameScreen : Screen
    {
        /// <summary>
        /// Used to change screens through SetNextScreen, to raise the exit confirmation through
        /// ExitGameScreen, and to draw the cloud layer; its fade value is also handed to
        /// GameManager.ProcessScrollAnimations on every board update.
        /// </summary>
        ScreenManager screenManager;

        /// <summary>
        /// Reassigned on every SetFocus call, whether focus is gained or lost. Its device builds
        /// the SpriteBatch and is cleared at the start of Draw2D, and its viewport width centres
        /// the pause menu rows.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Passed by ref into every Animation constructor and into the scroll and bug draw calls.
        /// Draw2D opens and closes it once per frame, so the drawing helpers below must only be
        /// called between those two points.
        /// </summary>
        SpriteBatch spriteBatch;

        SpriteFont font;
        /// <summary>
        /// font2 writes the end-of-game messages and is passed to each animation's Draw;
        /// font_profile writes the profile panels and the middle information box.
        /// </summary>
        SpriteFont font2;
        SpriteFont font_profile;

        /// <summary>
        /// Its width and height size the full-screen rectangles: the background itself, the black
        /// overlay, and the horizontal centre used for the end-of-game text and banners.
        /// </summary>
        Texture2D Background;
        /// <summary>
        /// Shared by the scroll draws and the bug draw.
        /// </summary>
        Texture2D numbers;
        Texture2D pressb;
        Texture2D hl;
        Texture2D hl2;
        /// <summary>
        /// Stretched over the whole background and tinted with alpha VictoryScreenFade, so it
        /// darkens the board behind the pause menu and the end-of-game text.
        /// </summary>
        Texture2D Black;
        /// <summary>
        /// These four textures back each player's aniNewRecord, aniTopTen, aniIncorrect and
        /// aniBrokenPencil animations.
        /// </summary>
        Texture2D NewRecord;
        Texture2D TopTen;
        Texture2D Rejected;
        Texture2D pencil_break;
        /// <summary>
        /// Besides its use in the scroll draws, its size places every animation at the paper's
        /// centre, and its height is passed to ProcessScrollAnimations.
        /// </summary>
        Texture2D multi_paper;
        Texture2D multi_scroll;
        Texture2D Paused;
        Texture2D GameOver;
        /// <summary>
        /// A sheet read as three equal rows, one per pause menu item; DrawPause takes only the
        /// right half of each row. PausedMenuItems2 is drawn instead when winningType is 1, 2 or 5.
        /// </summary>
        Texture2D PausedMenuItems;
        Texture2D PausedMenuItems2;

        /// <summary>
        /// Drawn full-size from the top-left corner, and only in the one-player and co-op layouts.
        /// </summary>
        Texture2D FlavorArt;

        /// <summary>
        /// Cursor spins by CursorRotation beside the selected pause item; Clouds2 goes to
        /// screenManager.DrawBackground on top of the scrolls.
        /// </summary>
        Texture2D Cursor;
        Texture2D Clouds2;

        /// <summary>
        /// Panel frames for the two profile corners and the middle box. The guest textures fill the
        /// picture slot when a player has no gamer picture, and their size sets that slot even when
        /// a picture is shown.
        /// </summary>
        Texture2D left_profile;
        Texture2D left_guest;
        Texture2D right_profile;
        Texture2D right_guest;
        Texture2D middle_info;

        /// <summary>
        /// Handed to each player's Bug in arcade mode (winningType 2).
        /// </summary>
        Texture2D BugTexture;

        /// <summary>
        /// Alpha of the black overlay, shared by the end-of-game screen and the pause menu. It
        /// grows by 0.002 per elapsed millisecond until it reaches 0.75, so the fade takes about
        /// 375 ms. At 60 frames per second that is about 0.033 per frame, and the last step can
        /// leave it slightly above 0.75: 0.74 becomes about 0.773. It is reset to 0 on focus gain
        /// and when Start opens the pause menu.
        /// </summary>
        float VictoryScreenFade = 0;

        /// <summary>
        /// True while the pause menu is open. It is separate from GameManager.isPaused, which this
        /// screen sets when a confirmation box or a screen change is pending. While LocalGamePaused
        /// holds, ProcessInput only serves the menu and Update only spins the cursor.
        /// </summary>
        bool LocalGamePaused = false;
        /// <summary>
        /// Selected pause item: 0 resume, 1 save and quit, 2 return to menu. Item i is drawn at y =
        /// 320 + 45 * i, so a higher index sits lower on screen.
        /// </summary>
        int MenuItem = 0;
        /// <summary>
        /// Cursor angle, advanced in Update while paused and wrapped back to 0 after a full turn.
        /// </summary>
        float CursorRotation;
        /// <summary>
        /// Milliseconds since the last menu move. A thumbstick move is accepted only once this
        /// exceeds GameOptions.PadDelay, and every move resets it, so a held stick repeats at most
        /// once per delay. D-pad presses move the selection at once.
        /// </summary>
        float PadTime = 0;
        #endregion
        /// <summary>
        /// Only keeps the screen manager; no content is loaded until SetFocus is called with focus
        /// true.
        /// </summary>
        public GameScreen(ScreenManager _screenManager)
        {
            screenManager = _screenManager;
        }

        #region Game Methods
        /// <summary>
        /// On gaining focus it loads content, restores or creates the game, attaches animations,
        /// subscribes to sign-in events and clears the pause and victory flags. On losing focus it
        /// unsubscribes and stops the puzzle threads of the players in play. The graphics manager
        /// is stored in both cases.
        /// </summary>
        public override void SetFocus(ContentManager Content, bool focus, GraphicsDeviceManager _graphics)
        {
            graphics = _graphics;
            if (focus)
            {
                #region Load Resources
                // A new SpriteBatch is made on every focus gain, the last one disposed, and the
                // animations created below capture it by ref.
                if (spriteBatch != null) spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(graphics.GraphicsDevice);

                // ContentManager caches assets by name, so on later focus gains these loads return
                // the instances already loaded instead of reading the assets again.
                font = Content.Load<SpriteFont>("Fonts/Arial");
                font2 = Content.Load<SpriteFont>("Fonts/Cartoon");
                font_profile = Content.Load<SpriteFont>("Fonts/profile");

                BugTexture = Content.Load<Texture2D>("GameScreen/buggy");                

                Background = Content.Load<Texture2D>("GameScreen/single_table_background");
                numbers = Content.Load<Texture2D>("GameScreen/single_1-9_1");                
                hl = Content.Load<Texture2D>("GameScreen/highlight");                
                hl2 = Content.Load<Texture2D>("GameScreen/highlight_p2");
                multi_paper = Content.Load<Texture2D>("GameScreen/paper");
                multi_scroll = Content.Load<Texture2D>("GameScreen/scrollbottom");

                Black = Content.Load<Texture2D>("Black");

                FlavorArt = Content.Load<Texture2D>("GameScreen/flavorart2");

                // Localised textures are read from a folder named by GameManager.defaultLanguage.
                // The paths are rebuilt on each focus gain, so a different language value is
                // picked up then.
                pressb = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage  + "/pressb");
                
                left_profile = Content.Load<Texture2D>("GameScreen/left_profile");
                left_guest = Content.Load<Texture2D>("GameScreen/left_guest");
                right_profile = Content.Load<Texture2D>("GameScreen/right_profile");
                right_guest = Content.Load<Texture2D>("GameScreen/right_guest");
                middle_info = Content.Load<Texture2D>("GameScreen/middle_info");

                NewRecord = Content.Load<Texture2D>("GameScreen/" + GameManager.defaultLanguage  + "/NewRecord");
                TopTen = Content.Load<Texture2D>("GameScreen/" + GameManager.defaultLanguage  + "/TopTen");
                Rejected = Content.Load<Texture2D>("Menus/" + GameManager.defaultLanguage + "/incorrect");
                pencil_break = Content.Load<Texture2D>("GameScreen/pencilbreak");

                Paused = Content.Load<Texture2D>("GameScreen/" + GameManager.defaultLanguage  + "/Paused");
                GameOver = Content.Load<Texture2D>("GameScreen/" + GameManager.defaultLanguage  + "/GameOver");
                PausedMenuItems = Content.Load<Texture2D>("GameScreen/" + GameManager.defaultLanguage + "/PauseMenuItems");
                PausedMenuItems2 = Content.Load<Texture2D>("GameScreen/" + GameManager.defaultLanguage + "/PauseMenuItems");

                Cursor = Content.Load<Texture2D>("Menus/cursor");
                Clouds2 = Content.Load<Texture2D>("Menus/Clouds2");
                #endregion
                #region Create Game Classes
                

                //if the game has been saved then load the state of the game
                if (GameManager.GameSaver.CurrentGameState.isGameSaved)
                {
                    // No new Animation objects are built on this path; Update and Draw2D go on
                    // using whatever animation objects the restored players carry.
                    GameManager.Player1 = GameManager.GameSaver.CurrentGameState.Player1;
                    GameManager.Player2 = GameManager.GameSaver.CurrentGameState.Player2;

                    // The Player2 thread starts only when the saved gameMode is 1.
                    GameManager.CreatePuzzleThread(ref GameManager.Player1);

                    if (GameManager.GameSaver.CurrentGameState.gameMode == 1)
                    {
                        GameManager.CreatePuzzleThread(ref GameManager.Player2);
                    }

                    // These copies mirror, field for field, what Save and Quit in ProcessInput
                    // writes into CurrentGameState, so a field added to one list needs adding to
                    // the other. The thread check above reads the saved gameMode because
                    // GameManager.gameMode is only restored here.
                    GameManager.gameMode = GameManager.GameSaver.CurrentGameState.gameMode;
                    GameManager.GameMPSel = GameManager.GameSaver.CurrentGameState.GameMPSel;
                    GameManager.Health = GameManager.GameSaver.CurrentGameState.Health;
                    GameManager.PuzzleQueueCount = GameManager.GameSaver.CurrentGameState.PuzzleQueueCount;
                    GameManager.PuzzlesNeededToWin = GameManager.GameSaver.CurrentGameState.PuzzlesNeededToWin;
                    GameManager.TimeRemaining = GameManager.GameSaver.CurrentGameState.TimeRemaining;
                    GameManager.winningType = GameManager.GameSaver.CurrentGameState.winningType;

                }
                else//game state was not saved
                {
                    // gameMode and winningType are read after CreateGame returns, to choose which
                    // players get animations; a gameMode other than 0 or 1 gets none.
                    GameManager.CreateGame();

                    switch (GameManager.gameMode)
                    {
                        case 0://single player
                            // aniBrokenPencil is built only here, not in CreateAnimations, yet
                            // CreateAnimations sets its fields, so each player's pencil animation
                            // must be created before that call.
                            GameManager.Player1.aniNewRecord = new Animation(ref spriteBatch, ref NewRecord);
                            GameManager.Player1.aniTopTen = new Animation(ref spriteBatch, ref TopTen);
                            GameManager.Player1.aniIncorrect = new Animation(ref spriteBatch, ref Rejected);
                            GameManager.Player1.aniBrokenPencil = new Animation(ref spriteBatch, ref pencil_break);
                            CreateAnimations(GameManager.Player1);
                            break;
                        case 1://2 player
                            // Co-op types 4 and 5 give animations to Player1 only; Update and
                            // Draw2D skip Player2's animations for these types.
                            if (GameManager.winningType == 4 || GameManager.winningType == 5)//co-op
                            {
                                GameManager.Player1.aniNewRecord = new Animation(ref spriteBatch, ref NewRecord);
                                GameManager.Player1.aniTopTen = new Animation(ref spriteBatch, ref TopTen);
                                GameManager.Player1.aniIncorrect = new Animation(ref spriteBatch, ref Rejected);
                                GameManager.Player1.aniBrokenPencil = new Animation(ref spriteBatch, ref pencil_break);
                                CreateAnimations(GameManager.Player1);
                            }
                            else // normal 2player modes
                            {
                                // The competitive types give both players their own animations,
                                // each centred on that player's scroll.
                                GameManager.Player2.aniNewRecord = new Animation(ref spriteBatch, ref NewRecord);
                                GameManager.Player2.aniTopTen = new Animation(ref spriteBatch, ref TopTen);
                                GameManager.Player2.aniIncorrect = new Animation(ref spriteBatch, ref Rejected);
                                GameManager.Player2.aniBrokenPencil = new Animation(ref spriteBatch, ref pencil_break);

                                GameManager.Player1.aniNewRecord = new Animation(ref spriteBatch, ref NewRecord);
                                GameManager.Player1.aniTopTen = new Animation(ref spriteBatch, ref TopTen);
                                GameManager.Player1.aniIncorrect = new Animation(ref spriteBatch, ref Rejected);
                                GameManager.Player1.aniBrokenPencil = new Animation(ref spriteBatch, ref pencil_break);
                                CreateAnimations(GameManager.Player1);
                                CreateAnimations(GameManager.Player2);
                            }

                            break;
                    }
                }
                #endregion
                #region signedin event
                // The handler added here is removed again when the screen loses focus.
                SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
                #endregion
                #region set values
                // Starting the fade at 0 and clearing both pause flags and VictoryScreen lets a
                // restored or new game run from its first frame.
                VictoryScreenFade = 0;

                GameManager.VictoryScreen = false;
                GameManager.isPaused = false;
                LocalGamePaused = false;
                #endregion
            }
            else
            {
                // Removal works with a freshly built delegate because delegates compare equal when
                // their target and method match.
                SignedInGamer.SignedIn -= new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
                // ThreadRunning is cleared before each Abort. gameMode 1 stops both players'
                // threads, whatever winningType is.
                switch (GameManager.gameMode)
                {
                    case 0://single player
                        GameManager.Player1.ThreadRunning = false;
                        GameManager.Player1.PuzzleThread.Abort();
                        break;
                    case 1://2 player
                        GameManager.Player1.ThreadRunning = false;
                        GameManager.Player1.PuzzleThread.Abort();
                        GameManager.Player2.ThreadRunning = false;
                        GameManager.Player2.PuzzleThread.Abort();
                        break;
                }
            }
        }
        #endregion
        #region Process Input
        /// <summary>
        /// Updates the gamertag and picture of any player whose playerIndex matches the signed-in
        /// gamer. The two checks are independent, so if both players hold the same index, both are
        /// updated. If GetProfile throws, the picture is set to null and the profile panels fall
        /// back to the guest texture.
        /// </summary>
        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            if (e.Gamer.PlayerIndex == (PlayerIndex)GameManager.Player1.playerIndex)
            {
                GameManager.Player1.GamerTag = e.Gamer.Gamertag;

                try
                {
                    GameManager.Player1.picture = e.Gamer.GetProfile().GamerPicture;
                }
                catch
                {
                    GameManager.Player1.picture = null;
                }
            }

            if (e.Gamer.PlayerIndex == (PlayerIndex)GameManager.Player2.playerIndex)
            {
                GameManager.Player2.GamerTag = e.Gamer.Gamertag;

                try
                {
                    GameManager.Player2.picture = e.Gamer.GetProfile().GamerPicture;
                }
                catch
                {
                    GameManager.Player2.picture = null;
                }
            }
        }

        /// <summary>
        /// Replaces the player's record, top-ten and incorrect animations and configures all four,
        /// each centred on the player's paper. Location is the scroll's location plus half the
        /// paper size, so paper of 400 by 500 at (100, 150) gives (300, 400). The pencil animation
        /// must already exist, because it is configured here but not created.
        /// </summary>
        private void CreateAnimations(GameManager.PlayerClass player)
        {
            player.aniNewRecord = new Animation(ref spriteBatch, ref NewRecord);
            player.aniTopTen = new Animation(ref spriteBatch, ref TopTen);
            player.aniIncorrect = new Animation(ref spriteBatch, ref Rejected);

            // The record and top-ten pair fade in while growing from scale 0 to 1 and turning from
            // 0.5 to -0.3. Their EndTime of 3000 is twice that of the incorrect and pencil
            // animations.
            player.aniNewRecord.EndTime = 3000;
            player.aniNewRecord.StartFade = 0.0f;
            player.aniNewRecord.StartRotation = 0.5f;
            player.aniNewRecord.StartScale = 0.0f;
            player.aniNewRecord.Location = new Vector2(player.Scroll.Location.X + (multi_paper.Width / 2),
            player.Scroll.Location.Y + (multi_paper.Height / 2));
            player.aniNewRecord.FinalFade = 1f;
            player.aniNewRecord.FinalRotation = -0.3f;
            player.aniNewRecord.FinalScale = 1f;
            player.aniNewRecord.FadeInOut = true;

            player.aniTopTen.EndTime = 3000;
            player.aniTopTen.StartFade = 0.0f;
            player.aniTopTen.StartRotation = 0.5f;
            player.aniTopTen.StartScale = 0.0f;
            player.aniTopTen.Location = new Vector2(player.Scroll.Location.X + (multi_paper.Width / 2),
            player.Scroll.Location.Y + (multi_paper.Height / 2));
            player.aniTopTen.FinalFade = 1.0f;
            player.aniTopTen.FinalRotation = -0.3f;
            player.aniTopTen.FinalScale = 1f;
            player.aniTopTen.FadeInOut = true;

            // The incorrect stamp keeps its -0.3 rotation, shrinks from 1.5 to 0.5 and stops at
            // 0.75 opacity, with FadeInOut off.
            player.aniIncorrect.EndTime = 1500;
            player.aniIncorrect.StartFade = 0.0f;
            player.aniIncorrect.StartRotation = -0.3f;
            player.aniIncorrect.StartScale = 1.5f;
            player.aniIncorrect.Location = new Vector2(player.Scroll.Location.X + (multi_paper.Width / 2),
            player.Scroll.Location.Y + (multi_paper.Height / 2));
            player.aniIncorrect.FinalFade = 0.75f;
            player.aniIncorrect.FinalRotation = -0.3f;
            player.aniIncorrect.FinalScale = 0.5f;
            player.aniIncorrect.FadeInOut = false;

            // The pencil animation steps through three frames of pencil_break, whose full height
            // is given as TextureHeight. It shrinks from scale 1 to 0 and plays the pencilsnap cue
            // at 250.
            player.aniBrokenPencil.EndTime = 1500;
            player.aniBrokenPencil.StartFade = 0f;
            player.aniBrokenPencil.StartRotation = -0.3f;
            player.aniBrokenPencil.StartScale = 1f;
            player.aniBrokenPencil.Location = new Vector2(player.Scroll.Location.X + (multi_paper.Width / 2),
                player.Scroll.Location.Y + (multi_paper.Height / 2));
            player.aniBrokenPencil.FinalFade = 1f;
            player.aniBrokenPencil.FinalRotation = -0.3f;
            player.aniBrokenPencil.FinalScale = 0f;
            player.aniBrokenPencil.TotalFrames = 3;
            player.aniBrokenPencil.isAnimated = true;
            player.aniBrokenPencil.TextureHeight = pencil_break.Height;

            player.aniBrokenPencil.Cue = "pencilsnap";
            player.aniBrokenPencil.PlaySoundAt = 250;
        }

        /// <summary>
        /// Moves the selection one item down the screen (index up), wrapping from 2 back to 0;
        /// called for D-pad down and thumbstick down.
        /// </summary>
        private void MenuUp()
        {
            if (MenuItem < 2)
            {
                MenuItem += 1;
            }
            else
            {
                MenuItem = 0;
            }
            // Resetting PadTime makes the next thumbstick move wait a full PadDelay.
            GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
            PadTime = 0f;
        }

        /// <summary>
        /// Moves the selection one item up the screen (index down), wrapping from 0 to 2; called
        /// for D-pad up and thumbstick up.
        /// </summary>
        private void MenuDown()
        {
            if (MenuItem > 0)
            {
                MenuItem -= 1;
            }
            else
            {
                MenuItem = 2;
            }

            GameManager.audioManager.PlaySound(GameManager.audioManager.menuMove);
            PadTime = 0f;
        }

        /// <summary>
        /// Works in one of three modes each frame. While the pause menu is open, only the menu is
        /// served and the method returns early. During play it handles Back, Start and scroll
        /// input, unless GameManager.isPaused is set. On the end-of-game screen it waits for B.
        /// Every path calls EndInputProcessing once, to match BeginInputProcessing.
        /// </summary>
        public override void ProcessInput(InputManager inputManager)
        {
            inputManager.BeginInputProcessing();
            //Paused Menu
            if (LocalGamePaused)
            {
                // Advanced once per frame, not once per pad.
                PadTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                // All four pads drive the menu. Presses on several pads in one frame each take
                // effect, and the pad index is later passed as the PlayerIndex of the confirmation
                // box.
                for (int i = 0; i < 4; i++)
                {
                    // Start or B closes the menu, but the checks below still run for this pad in
                    // the same frame.
                    if (inputManager.IsStartButtonPressed(i) || inputManager.IsBButtonPressed(i))
                    {
                        LocalGamePaused = false;
                    }

                    if (inputManager.IsButtonPressedDPadUp(i))
                    {
                        MenuDown();
                    }

                    if (inputManager.IsButtonPressedDPadDown(i))
                    {
                        MenuUp();
                    }

                    // Any upward stick value counts once PadDelay has passed. MenuDown resets
                    // PadTime, so a held stick repeats at that pace.
                    if (inputManager.currentState.padState[i].ThumbSticks.Left.Y > 0 && PadTime > GameOptions.PadDelay)
                    {
                        MenuDown();
                    }

                    if (inputManager.currentState.padState[i].ThumbSticks.Left.Y < 0 && PadTime > GameOptions.PadDelay)
                    {
                        MenuUp();
                    }

                    // A runs the selected item.
                    if (inputManager.IsAButtonPressed(i))
                    {
                        if (MenuItem == 0)
                        {
                            LocalGamePaused = false;
                        }

                        // Save and Quit copies the players and mode values into CurrentGameState
                        // and marks it saved with returnToGame set. It then sets
                        // GameManager.isPaused so the boards stop updating, and moves to the
                        // Options screen.
                        if (MenuItem == 1)//Save and Quit
                        {
                            //save the game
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

                            LocalGamePaused = false;
                            GameManager.isPaused = true;                            
                            screenManager.SetNextScreen(ScreenManager.ScreenType.Options, Vector4.Zero, 1f);
                        }

                        // Return to Menu ends timed, arcade and co-op arcade games (winningType 1,
                        // 2, 5) at once. The saved game is dropped and the scores are offered to
                        // the high-score tables. The next screen is the high scores when
                        // GoToHighScoresScreen is set, otherwise the main menu. Other types ask
                        // for confirmation first.
                        if (MenuItem == 2)//Return To Menu
                        {
                            string[] buf = { local_strings.ReturntoMenu, local_strings.Cancel };
                            string[] buf2 = { local_strings.ReturntoMenu, local_strings.Cancel };
                            string[] buf3 = buf;

                            if (GameManager.winningType == 2 || GameManager.winningType == 1 || GameManager.winningType == 5)
                            {
                                GameManager.GameSaver.CurrentGameState.returnToGame = false;
                                GameManager.GameSaver.CurrentGameState.isGameSaved = false;                                

                                // In one-player games only Player1 is checked; in two-player games
                                // both players are checked against the table for the current type.
                                // Co-op arcade has no case here.
                                switch (GameManager.gameMode)
                                {
                                    case 0:
                                        switch (GameManager.winningType)
                                        {
                                            case 1:
                                                GameManager.CheckHighScoreTimed(ref GameManager.Player1);
                                                break;
                                            case 2:
                                                GameManager.CheckHighScoreArcade(ref GameManager.Player1);
                                                break;
                                        }
                                        break;
                                    case 1:
                                        switch (GameManager.winningType)
                                        {
                                            case 1:
                                                GameManager.CheckHighScoreTimed(ref GameManager.Player1);
                                                GameManager.CheckHighScoreTimed(ref GameManager.Player2);
                                                break;
                                            case 2:
                                                GameManager.CheckHighScoreArcade(ref GameManager.Player1);
                                                GameManager.CheckHighScoreArcade(ref GameManager.Player2);
                                                break;
                                        }
                                        break;
                                }

                                if (GameManager.GoToHighScoresScreen)
                                {
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.Highscores, Vector4.Zero, 1.5f);
                                }
                                else
                                {
                                    screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1.5f);
                                }
                            }
                            else
                            {
                                // Setting isPaused before the confirmation box stops board updates
                                // and game input until SetFocus(true) clears it.
                                GameManager.isPaused = true;

                                if (GameManager.winningType == 2 || GameManager.winningType == 1 || GameManager.winningType == 5)
                                {
                                    screenManager.ExitGameScreen((PlayerIndex)i, buf3, local_strings.AreYouSure,
                                        local_strings.ReturnToMainMenu1, 1, MessageBoxIcon.Alert);
                                }
                                else
                                {

                                    screenManager.ExitGameScreen((PlayerIndex)i, buf2, local_strings.AreYouSure,
                                        local_strings.ReturnToMainMenu2, 1, MessageBoxIcon.Alert);
                                }
                            }
                        }
                    }
                }
                // The early return keeps presses meant for the pause menu from also reaching the
                // game.
                inputManager.EndInputProcessing();
                return;
            }
            //Normal game mode
            if (!GameManager.isPaused)
            {
                if (!GameManager.VictoryScreen)
                {
                    // Both players' X and Y repeat timers advance every frame in every mode,
                    // one-player games included; nothing here resets them.
                    GameManager.Player1.gamePadDelayX += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                    GameManager.Player2.gamePadDelayX += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                    GameManager.Player1.gamePadDelayY += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                    GameManager.Player2.gamePadDelayY += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                    for (int i = 0; i < 4; i++)
                    {
                        // Back on any pad pauses the game and asks for confirmation. The box uses
                        // the ReturnToMainMenu1 text for types 1, 2 and 5 and ReturnToMainMenu2
                        // otherwise.
                        if (inputManager.IsBackButtonPressed(i))
                        {
                            string[] buf = { local_strings.ReturntoMenu,  local_strings.Cancel };
                            string[] buf2 = { local_strings.ReturntoMenu,  local_strings.Cancel };
                            string[] buf3 = buf;
                            GameManager.isPaused = true;

                            if (GameManager.winningType == 2 || GameManager.winningType == 1 || GameManager.winningType == 5)
                            {
                                screenManager.ExitGameScreen((PlayerIndex)i, buf3, local_strings.AreYouSure,
                                    local_strings.ReturnToMainMenu1, 1, MessageBoxIcon.Alert);
                            }
                            else
                            {

                                screenManager.ExitGameScreen((PlayerIndex)i, buf2, local_strings.AreYouSure,
                                    local_strings.ReturnToMainMenu2, 1, MessageBoxIcon.Alert);
                            }
                        }

                        // Start opens the pause menu on its first item, writes the high scores and
                        // restarts the overlay fade.
                        if (inputManager.IsStartButtonPressed(i))
                        {
                            MenuItem = 0;
                            LocalGamePaused = true;
                            GameManager.highScores.WriteScore();

                            VictoryScreenFade = 0;
                        }
                    }

                    // One-player games ignore input while the scroll is animating. Co-op feeds
                    // both players through ProcessScrollInputCoOp twice with the roles swapped, so
                    // each acts with the other as partner. Competitive play handles each player on
                    // its own.
                    switch (GameManager.gameMode)
                    {
                        case 0://single player                            
                            if (!GameManager.Player1.Scroll.IsAnimating)
                            {
                                inputManager.ProcessScrollInput(ref GameManager.Player1);
                            }
                            break;
                        case 1://2 player
                            if (GameManager.winningType == 4 || GameManager.winningType == 5)
                            {
                                inputManager.ProcessScrollInputCoOp(ref GameManager.Player1, ref GameManager.Player2);
                                inputManager.ProcessScrollInputCoOp(ref GameManager.Player2, ref GameManager.Player1);
                            }
                            else
                            {
                                inputManager.ProcessScrollInput(ref GameManager.Player1);
                                inputManager.ProcessScrollInput(ref GameManager.Player2);
                            }
                            break;
                    }
                }
                else
                {
                    //return to highscores or main menu from victoryscreeen
                    if (inputManager.IsBButtonPressed(GameManager.Player1.playerIndex) || inputManager.IsBButtonPressed(GameManager.Player2.playerIndex))
                    {
                        GameManager.GameSaver.CurrentGameState.returnToGame = false;
                        GameManager.GameSaver.CurrentGameState.isGameSaved = false;

                        switch (GameManager.gameMode)
                        {
                            case 0:
                                switch (GameManager.winningType)
                                {
                                    case 1:
                                        GameManager.CheckHighScoreTimed(ref GameManager.Player1);
                                        break;
                                    case 2:
                                        GameManager.CheckHighScoreArcade(ref GameManager.Player1);
                                        break;
                                }
                                break;
                            case 1:
                                switch (GameManager.winningType)
                                {
                                    case 1:
                                        GameManager.CheckHighScoreTimed(ref GameManager.Player1);
                                        GameManager.CheckHighScoreTimed(ref GameManager.Player2);
                                        break;
                                    case 2:
                                        GameManager.CheckHighScoreArcade(ref GameManager.Player1);
                                        GameManager.CheckHighScoreArcade(ref GameManager.Player2);
                                        break;
                                    // Co-op arcade offers Player1's score alone to the timed
                                    // table.
                                    case 5:
                                        GameManager.CheckHighScoreTimed(ref GameManager.Player1);
                                        break;
                                }
                                break;
                        }

                        // VictoryScreen is cleared before the screen change on both branches.
                        if (GameManager.GoToHighScoresScreen)
                        {
                            GameManager.VictoryScreen = false;
                            screenManager.SetNextScreen(ScreenManager.ScreenType.Highscores, Vector4.Zero, 1.5f);
                        }
                        else
                        {
                            GameManager.VictoryScreen = false;
                            screenManager.SetNextScreen(ScreenManager.ScreenType.MainMenu, Vector4.Zero, 1.5f);
                        }
                    }
                }
            }
            inputManager.EndInputProcessing();
        }
        #endregion
        #region Update
        /// <summary>
        /// While the pause menu is open, only the cursor turns. During play, the timed, arcade and
        /// co-op arcade types (1, 2, 5) subtract the frame's milliseconds from the shared
        /// TimeRemaining, and then the boards in play are processed; co-op types 4 and 5 process
        /// Player1 alone. When GameManager.isPaused or VictoryScreen is set, the boards stop but
        /// the animations still update so running ones can finish.
        /// </summary>
        public override void Update()
        {
            if (LocalGamePaused)
            {
                // At 0.007 radians per millisecond, a full turn takes about 898 ms, or about 0.117
                // radians per frame at 60 Hz. The angle snaps to 0 once it passes 2π, dropping the
                // excess.
                CursorRotation += 0.007f * ((float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds);
                if (CursorRotation > Math.PI * 2)
                {
                    CursorRotation = 0;
                }
                return;
            }

            if (!GameManager.isPaused && !GameManager.VictoryScreen)
            {
                switch (GameManager.gameMode)
                {
                    case 0:
                        switch (GameManager.winningType)
                        {
                            case 0:
                                ProcessGameBoard(ref GameManager.Player1);
                                break;
                            case 1:
                                // TimeRemaining is reduced before the board runs, so the game-over
                                // check inside ProcessGameBoard sees this frame's value. In
                                // two-player timed and arcade modes the clock is shared and is
                                // reduced once per frame, not once per player.
                                GameManager.TimeRemaining -= GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                                ProcessGameBoard(ref GameManager.Player1);
                                break;
                            case 2:
                                GameManager.TimeRemaining -= GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                                ProcessGameBoard(ref GameManager.Player1);
                                break;
                        }
                        break;
                    case 1:
                        switch (GameManager.winningType)
                        {
                            case 0:
                                ProcessGameBoard(ref GameManager.Player1);
                                ProcessGameBoard(ref GameManager.Player2);
                                break;
                            case 1:
                                GameManager.TimeRemaining -= GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                                ProcessGameBoard(ref GameManager.Player1);
                                ProcessGameBoard(ref GameManager.Player2);
                                break;
                            case 2:
                                GameManager.TimeRemaining -= GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                                ProcessGameBoard(ref GameManager.Player1);
                                ProcessGameBoard(ref GameManager.Player2);
                                break;
                            case 3:
                                ProcessGameBoard(ref GameManager.Player1);
                                ProcessGameBoard(ref GameManager.Player2);
                                break;
                            case 4:
                                //coop
                                ProcessGameBoard(ref GameManager.Player1);
                                break;
                            case 5:
                                //co op arcade
                                GameManager.TimeRemaining -= GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                                ProcessGameBoard(ref GameManager.Player1);
                                break;
                        }
                        break;

                }
            }
            else
            {
                // In co-op only Player1 owns animations, so Player2's are skipped.
                if (GameManager.gameMode == 0)
                {
                    GameManager.Player1.aniNewRecord.Update();
                    GameManager.Player1.aniTopTen.Update();
                    GameManager.Player1.aniIncorrect.Update();
                    GameManager.Player1.aniBrokenPencil.Update();
                }
                else
                {
                    GameManager.Player1.aniNewRecord.Update();
                    GameManager.Player1.aniTopTen.Update();
                    GameManager.Player1.aniIncorrect.Update();
                    GameManager.Player1.aniBrokenPencil.Update();

                    if (GameManager.winningType != 4 && GameManager.winningType != 5)//coop
                    {
                        GameManager.Player2.aniNewRecord.Update();
                        GameManager.Player2.aniTopTen.Update();
                        GameManager.Player2.aniIncorrect.Update();
                        GameManager.Player2.aniBrokenPencil.Update();
                    }
                }
            }

            // Polled every frame during play, dialog and end-of-game states, but not while the
            // pause menu is open, because that branch returns early.
            if (GameManager.audioManager.isPlaying())
            {
                GameManager.audioManager.isStopped();
            }

        }
        /// <summary>
        /// Runs one player's frame in order: game-over check, puzzle timer, arcade bug, animations,
        /// puzzle refill, then scroll animations. A game over sets VictoryScreen but does not
        /// return, so the rest of this frame still runs, as does Player2's board after Player1's.
        /// Update stops calling it from the next frame.
        /// </summary>
        private void ProcessGameBoard(ref GameManager.PlayerClass player)
        {
            if (GameManager.CheckGameOver(ref player))
            {
                GameManager.VictoryScreen = true;
            }

            // The puzzle timer runs only while the scroll is still and the puzzle is open, so time
            // spent in transitions is not counted.
            if (!player.Scroll.IsAnimating && !player.isPuzzleClosed)
            {
                player.Time += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
            }

            // Before the bug spawns, BugSpawnTime gathers elapsed milliseconds and CheckSpawn
            // decides; once it has spawned, only BugUpdate runs.
            if (GameManager.winningType == 2)//arcade mode bug
            {
                if (player.BugSpawned)
                {
                    player.Bug.BugUpdate(ref player);
                }
                else
                {
                    player.BugSpawnTime += GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                    player.Bug.CheckSpawn(ref player);
                }
            }

            // Animations update here during play and in Update's other branch otherwise, so each
            // updates once per frame.
            player.aniNewRecord.Update();
            player.aniTopTen.Update();
            player.aniIncorrect.Update();
            player.aniBrokenPencil.Update();
            // The puzzle refill comes after the animations and before ProcessScrollAnimations,
            // which receives the paper height and the screen manager's fade.
            GameManager.CheckIfNewPuzzleNeeded(ref player);

            GameManager.ProcessScrollAnimations(ref player, multi_paper.Height, screenManager.fade);
        }
        #endregion
        #region Draw
        /// <summary>
        /// Draws all layers in one immediate-mode batch, so each call covers what came before:
        /// background, flavour art, scrolls and animations, clouds, profile panels, bugs, then the
        /// end-of-game overlay. With the pause menu open the board is not drawn; only the
        /// background and DrawPause appear. SaveStateMode.SaveState restores the device state when
        /// the batch ends.
        /// </summary>
        public override void Draw2D()
        {
            // Clears colour to black and depth to 1.
            graphics.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, (int)0);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            spriteBatch.Draw(Background, new Rectangle(0, 0, Background.Width, Background.Height), Color.White);
            if (!LocalGamePaused)
            {
                switch (GameManager.gameMode)
                {
                    case 0:
                        spriteBatch.Draw(FlavorArt, new Rectangle(0,0,FlavorArt.Width,FlavorArt.Height),Color.White);
                        // Player1's scroll uses hl and Player2's uses hl2.
                        GameManager.Player1.Scroll.Draw(ref spriteBatch, ref numbers, ref multi_scroll, ref multi_paper, ref hl);
                        GameManager.Player1.aniNewRecord.Draw(GameManager.Player1, font2, spriteBatch);
                        GameManager.Player1.aniTopTen.Draw(GameManager.Player1, font2, spriteBatch);
                        GameManager.Player1.aniIncorrect.Draw(GameManager.Player1, font2, spriteBatch);
                        GameManager.Player1.aniBrokenPencil.Draw(GameManager.Player1, font2, spriteBatch);
                        break;
                    case 1:
                        if (GameManager.winningType == 4 || GameManager.winningType == 5)
                        {
                            spriteBatch.Draw(FlavorArt, new Rectangle(0, 0, FlavorArt.Width, FlavorArt.Height), Color.White);
                            GameManager.Player1.Scroll.Draw(ref spriteBatch, ref numbers, ref multi_scroll, ref multi_paper, ref hl);
                            // In co-op, Player2's scroll is drawn with DrawCoOp after Player1's,
                            // and only Player1's animations are drawn.
                            GameManager.Player2.Scroll.DrawCoOp(ref spriteBatch, ref numbers, ref multi_scroll, ref multi_paper, ref hl2);
                            GameManager.Player1.aniNewRecord.Draw(GameManager.Player1, font2, spriteBatch);
                            GameManager.Player1.aniTopTen.Draw(GameManager.Player1, font2, spriteBatch);
                            GameManager.Player1.aniIncorrect.Draw(GameManager.Player1, font2, spriteBatch);
                            GameManager.Player1.aniBrokenPencil.Draw(GameManager.Player1, font2, spriteBatch);
                        }
                        else
                        {
                            GameManager.Player1.Scroll.Draw(ref spriteBatch, ref numbers, ref multi_scroll, ref multi_paper, ref hl);
                            // In two-player arcade the bugs are drawn here, under the clouds, and
                            // again above the profile panels further down.
                            if (GameManager.winningType == 2)
                            {
                                DrawBug(ref GameManager.Player1);
                                DrawBug(ref GameManager.Player2);
                            }
                            GameManager.Player1.aniNewRecord.Draw(GameManager.Player1, font2, spriteBatch);
                            GameManager.Player1.aniTopTen.Draw(GameManager.Player1, font2, spriteBatch);
                            GameManager.Player1.aniIncorrect.Draw(GameManager.Player1, font2, spriteBatch);
                            GameManager.Player1.aniBrokenPencil.Draw(GameManager.Player1, font2, spriteBatch);
                            GameManager.Player2.Scroll.Draw(ref spriteBatch, ref numbers, ref multi_scroll, ref multi_paper, ref hl2);
                            GameManager.Player2.aniNewRecord.Draw(GameManager.Player2, font2, spriteBatch);
                            GameManager.Player2.aniTopTen.Draw(GameManager.Player2, font2, spriteBatch);
                            GameManager.Player2.aniIncorrect.Draw(GameManager.Player2, font2, spriteBatch);
                            GameManager.Player2.aniBrokenPencil.Draw(GameManager.Player2, font2, spriteBatch);
                        }                        
                        break;
                }

                // The clouds go over the scrolls and animations, and the profile panels then go
                // over the clouds.
                screenManager.DrawBackground(graphics.GraphicsDevice, Clouds2);
                DrawProfileUI();

                if (!LocalGamePaused)
                {
                    switch (GameManager.gameMode)
                    {
                        case 0:
                            // Bugs drawn here sit above the profile panels.
                            if(GameManager.winningType == 2)
                            {
                                DrawBug(ref GameManager.Player1);
                            }
                            break;
                        case 1:
                            if (GameManager.winningType == 2)
                            {
                                DrawBug(ref GameManager.Player1);
                                DrawBug(ref GameManager.Player2);
                            }
                            break;
                    }
                }

                // The end-of-game overlay is drawn last so it covers everything.
                if (GameManager.VictoryScreen) DrawVictoryScreen();
            }
            else
            {
                DrawPause();
            }
            spriteBatch.End();
        }
        #region Draw2D Routines
        /// <summary>
        /// Draws the player's bug only once it has spawned.
        /// </summary>
        public void DrawBug(ref GameManager.PlayerClass player)
        {
            if (player.BugSpawned)
            {
                player.Bug.BugDraw(ref BugTexture, ref numbers, ref spriteBatch);
            }
        }

        /// <summary>
        /// Player1 gets the left panel in every mode, and Player2 gets the right panel in
        /// two-player modes, co-op included. The middle box shows pencils and time for arcade (2),
        /// and time alone for timed (1) and co-op arcade (5). Types 0, 3 and 4 show no middle box.
        /// </summary>
        public void DrawProfileUI()
        {
            switch (GameManager.gameMode)
            {
                case 0:
                    DrawLeftProfile(ref GameManager.Player1);
                    if (GameManager.winningType == 2)
                    {
                        DrawMiddleArcade();
                    }
                    if (GameManager.winningType == 1)
                    {
                        DrawMiddleTimed();
                    }
                    break;
                case 1:
                    DrawLeftProfile(ref GameManager.Player1);
                    DrawRightProfile(ref GameManager.Player2);
                    if (GameManager.winningType == 2)
                    {
                        DrawMiddleArcade();
                    }
                    if (GameManager.winningType == 1)
                    {
                        DrawMiddleTimed();
                    }
                    if (GameManager.winningType == 5)
                    {
                        DrawMiddleTimed();
                    }
                    break;
            }
        }

        /// <summary>
        /// While VictoryScreenFade is below 0.75, only the darkening overlay is drawn; once it
        /// reaches 0.75, the message for the current type appears over it. Each line is centred as
        /// Background.Width / 2 minus half its measured width, so a 300-pixel line on a 1280-pixel
        /// background starts at 490. The next line sits one text height plus 20 lower. Types 0 and
        /// 4 have no case, so they get no overlay or text, only the banners.
        /// </summary>
        public void DrawVictoryScreen()
        {
            Vector2 size = new Vector2();

            switch (GameManager.winningType)
            {
                // Timed: one player sees the score. Two players see the higher scorer's gamertag,
                // or a tie, since exactly one of the three comparisons holds.
                case 1:
                    switch (GameManager.gameMode)
                    {
                        case 0:
                            if (VictoryScreenFade < 0.75f)
                            {
                                VictoryScreenFade += 0.002f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                                spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));
                            }
                            else
                            {
                                spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));


                                size = font2.MeasureString(local_strings.OutofTime + "!");
                                spriteBatch.DrawString(font2, local_strings.OutofTime + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);

                                size = font2.MeasureString(local_strings.Yourscoreis + ": " + GameManager.Player1.Score.ToString());

                                spriteBatch.DrawString(font2, local_strings.Yourscoreis + ": " + GameManager.Player1.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                            }
                            break;
                        case 1:
                            if (VictoryScreenFade < 0.75f)
                            {
                                VictoryScreenFade += 0.002f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                                spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));
                            }
                            else
                            {
                                spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));

                                if (GameManager.Player1.Score > GameManager.Player2.Score)
                                {
                                    size = font2.MeasureString(local_strings.OutofTime + "!");
                                    spriteBatch.DrawString(font2, local_strings.OutofTime + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);

                                    size = font2.MeasureString(local_strings.Thewinneris + ": " + GameManager.Player1.GamerTag);

                                    spriteBatch.DrawString(font2, local_strings.Thewinneris+ ": " + GameManager.Player1.GamerTag, new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                                }

                                if (GameManager.Player2.Score > GameManager.Player1.Score)
                                {
                                    size = font2.MeasureString(local_strings.OutofTime + "!");
                                    spriteBatch.DrawString(font2, local_strings.OutofTime + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);

                                    size = font2.MeasureString(local_strings.Thewinneris + ": " + GameManager.Player2.GamerTag);

                                    spriteBatch.DrawString(font2, local_strings.Thewinneris+ ": " + GameManager.Player2.GamerTag, new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                                }

                                if (GameManager.Player2.Score == GameManager.Player1.Score)
                                {
                                    size = font2.MeasureString(local_strings.OutofTime + "!");
                                    spriteBatch.DrawString(font2, local_strings.OutofTime + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);

                                    size = font2.MeasureString(local_strings.Playersaretied + "!");

                                    spriteBatch.DrawString(font2, local_strings.Playersaretied + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                                }
                            }
                            break;
                    }
                    break;
                // Arcade: Health at or below 0 means the game ended for lack of pencils; otherwise
                // time ran out. Two players get three lines: the headline one text height plus 20
                // above centre, then each player's score.
                case 2:
                    if (VictoryScreenFade < 0.75f)
                    {
                        VictoryScreenFade += 0.002f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                            new Color(new Vector4(1, 1, 1, VictoryScreenFade)));
                    }
                    else
                    {
                        spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));

                        if (GameManager.Health <= 0)
                        {
                            switch (GameManager.gameMode)
                            {
                                case 0:
                                    size = font2.MeasureString(local_strings.Outofpencils + "!");

                                    spriteBatch.DrawString(font2, local_strings.Outofpencils + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);


                                    size = font2.MeasureString(local_strings.Yourscoreis + ": " + GameManager.Player1.Score.ToString());

                                    spriteBatch.DrawString(font2, local_strings.Yourscoreis + ": " + GameManager.Player1.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                                    break;
                                case 1:
                                    size = font2.MeasureString(local_strings.Outofpencils + "!");

                                    spriteBatch.DrawString(font2, local_strings.Outofpencils + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) - ((int)size.Y + 20)), Color.LightBlue);


                                    size = font2.MeasureString(GameManager.Player1.GamerTag + "'s " + local_strings.scoreis + ": " + GameManager.Player1.Score.ToString());

                                    spriteBatch.DrawString(font2, GameManager.Player1.GamerTag + "'s " + local_strings.scoreis + ": " + GameManager.Player1.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);


                                    size = font2.MeasureString(GameManager.Player2.GamerTag + "'s "+local_strings.scoreis+": " + GameManager.Player2.Score.ToString());

                                    spriteBatch.DrawString(font2, GameManager.Player2.GamerTag + "'s "+local_strings.scoreis+": " + GameManager.Player2.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                                    break;
                            }

                        }
                        else
                        {
                            switch (GameManager.gameMode)
                            {
                                case 0:
                                    size = font2.MeasureString(local_strings.OutofTime + "!");

                                    spriteBatch.DrawString(font2, local_strings.OutofTime + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);


                                    size = font2.MeasureString(local_strings.Yourscoreis+": " + GameManager.Player1.Score.ToString());

                                    spriteBatch.DrawString(font2, local_strings.Yourscoreis + ": " + GameManager.Player1.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                                    break;
                                case 1:
                                    size = font2.MeasureString(local_strings.OutofTime + "!");

                                    spriteBatch.DrawString(font2, local_strings.OutofTime + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) - ((int)size.Y + 20)), Color.LightBlue);


                                    size = font2.MeasureString(GameManager.Player1.GamerTag + "'s "+local_strings.scoreis+": " + GameManager.Player1.Score.ToString());

                                    spriteBatch.DrawString(font2, GameManager.Player1.GamerTag + "'s "+local_strings.scoreis+": " + GameManager.Player1.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);


                                    size = font2.MeasureString(GameManager.Player2.GamerTag + "'s "+local_strings.scoreis+": " + GameManager.Player2.Score.ToString());

                                    spriteBatch.DrawString(font2, GameManager.Player2.GamerTag + "'s "+local_strings.scoreis+": " + GameManager.Player2.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);
                                    break;
                            }
                        }
                    }
                    break;
                // Two-player mode 3 names the player with more puzzles, or a tie, on one line one
                // text height below centre.
                case 3:
                    if (VictoryScreenFade < 0.75f)
                    {
                        VictoryScreenFade += 0.002f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                            new Color(new Vector4(1, 1, 1, VictoryScreenFade)));
                    }
                    else
                    {
                        spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));

                        if (GameManager.Player1.PuzzleCount > GameManager.Player2.PuzzleCount)
                        {
                            size = font2.MeasureString(local_strings.Thewinneris+": " + GameManager.Player1.GamerTag);

                            spriteBatch.DrawString(font2, local_strings.Thewinneris+": " + GameManager.Player1.GamerTag, new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y), Color.LightBlue);

                        }

                        if (GameManager.Player2.PuzzleCount > GameManager.Player1.PuzzleCount)
                        {
                            size = font2.MeasureString(local_strings.Thewinneris+": " + GameManager.Player2.GamerTag);

                            spriteBatch.DrawString(font2, local_strings.Thewinneris+": " + GameManager.Player2.GamerTag, new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y), Color.LightBlue);
                        }

                        if (GameManager.Player2.PuzzleCount == GameManager.Player1.PuzzleCount)
                        {
                            size = font2.MeasureString(local_strings.Playersaretied+": !");

                            spriteBatch.DrawString(font2, local_strings.Playersaretied+": !", new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y), Color.LightBlue);
                        }
                    }
                    break;
                // Co-op arcade shows the pair's result through Player1's score.
                case 5://coop arcade
                    if (VictoryScreenFade < 0.75f)
                    {
                        VictoryScreenFade += 0.002f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                            new Color(new Vector4(1, 1, 1, VictoryScreenFade)));
                    }
                    else
                    {
                        spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));


                        size = font2.MeasureString(local_strings.OutofTime + "!");
                        spriteBatch.DrawString(font2, local_strings.OutofTime + "!", new Vector2((Background.Width / 2) - (int)(size.X / 2f), Background.Height / 2), Color.LightBlue);


                        size = font2.MeasureString(local_strings.Yourscoreis + ": " + GameManager.Player1.Score.ToString());

                        spriteBatch.DrawString(font2, local_strings.Yourscoreis + ": " + GameManager.Player1.Score.ToString(), new Vector2((Background.Width / 2) - (int)(size.X / 2f), (Background.Height / 2) + (int)size.Y + 20), Color.LightBlue);

                    }                    
                    break;
            }

            // The GameOver banner at y 50 and the press-B prompt at y 620 are drawn for every
            // type, even during the fade.
            spriteBatch.Draw(GameOver, new Rectangle((Background.Width / 2) - (GameOver.Width / 2), 50, GameOver.Width, GameOver.Height), Color.White);
            spriteBatch.Draw(pressb, new Rectangle((Background.Width / 2) - (pressb.Width / 2), 620, pressb.Width, pressb.Height), new Color(new Vector4(1, 1, 1, 1)));


        }

        /// <summary>
        /// Draws the middle box centred on x 640 at y 20, then four text lines at y offsets 28, 52,
        /// 86 and 110: the pencils label, Health out of 3, the time label and the clock. Each line
        /// is centred on the box's middle, because its origin is half the measured text size.
        /// </summary>
        public void DrawMiddleArcade()
        {
            Rectangle size = new Rectangle(640 - (middle_info.Width / 2), 20, middle_info.Width, middle_info.Height);
            spriteBatch.Draw(middle_info, size, Color.White);
            Vector2 tmp;

            tmp = font_profile.MeasureString(local_strings.PENCILS);
            spriteBatch.DrawString(font_profile, local_strings.PENCILS, new Vector2(size.X + (size.Width / 2), size.Y + 28), Color.WhiteSmoke, 0, new Vector2(tmp.X / 2, tmp.Y / 2), 1.0f, SpriteEffects.None, 1);

            tmp = font_profile.MeasureString(GameManager.Health + " / 3");
            spriteBatch.DrawString(font_profile, GameManager.Health + " / 3", new Vector2(size.X + (size.Width / 2), size.Y + 28 + 24), Color.WhiteSmoke, 0, new Vector2(tmp.X / 2, tmp.Y / 2), 1.0f, SpriteEffects.None, 1);

            tmp = font_profile.MeasureString(local_strings.TIMEREMAINING);
            spriteBatch.DrawString(font_profile, local_strings.TIMEREMAINING, new Vector2(size.X + (size.Width / 2), size.Y + 38 + 48), Color.WhiteSmoke, 0, new Vector2(tmp.X / 2, tmp.Y / 2), 1.0f, SpriteEffects.None, 1);

            // The remaining milliseconds are truncated to int and split into zero-padded minutes
            // and seconds, so 95,400 ms becomes 01:35. Only the Minutes component is shown, so
            // 3,700,000 ms (1 h 1 min 40 s) shows 01:40. A negative value such as -5,000 ms shows
            // 00:-5, because -5 is already two characters long.
            TimeSpan cur = new TimeSpan(0, 0, 0, 0, (int)GameManager.TimeRemaining);
            string mt = cur.Minutes.ToString();
            if (mt.Length < 2) mt = "0" + mt;
            string st = cur.Seconds.ToString();
            if (st.Length < 2) st = "0" + st;
            string dis = mt + ":" + st;
            tmp = font_profile.MeasureString(dis);

            spriteBatch.DrawString(font_profile, dis, new Vector2(size.X + (size.Width / 2), size.Y + 38 + 72), Color.WhiteSmoke, 0, new Vector2(tmp.X / 2, tmp.Y / 2), 1.0f, SpriteEffects.None, 1);




        }

        /// <summary>
        /// Uses the same box and clock format as DrawMiddleArcade, with only the time label at
        /// offset 52 and the clock at offset 77.
        /// </summary>
        public void DrawMiddleTimed()
        {
            Rectangle size = new Rectangle(640 - (middle_info.Width / 2), 20, middle_info.Width, middle_info.Height);
            spriteBatch.Draw(middle_info, size, Color.White);
            Vector2 tmp;

            tmp = font_profile.MeasureString(local_strings.TIMEREMAINING);
            spriteBatch.DrawString(font_profile, local_strings.TIMEREMAINING, new Vector2(size.X + (size.Width / 2), size.Y + 27 + 25), Color.WhiteSmoke, 0, new Vector2(tmp.X / 2, tmp.Y / 2), 1.0f, SpriteEffects.None, 1);

            TimeSpan cur = new TimeSpan(0, 0, 0, 0, (int)GameManager.TimeRemaining);
            string mt = cur.Minutes.ToString();
            if (mt.Length < 2) mt = "0" + mt;
            string st = cur.Seconds.ToString();
            if (st.Length < 2) st = "0" + st;
            string dis = mt + ":" + st;
            tmp = font_profile.MeasureString(dis);

            spriteBatch.DrawString(font_profile, dis, new Vector2(size.X + (size.Width / 2), size.Y + 27 + 50), Color.WhiteSmoke, 0, new Vector2(tmp.X / 2, tmp.Y / 2), 1.0f, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Draws the picture, or left_guest when there is none, at (74, 50) in left_guest's size,
        /// then draws the panel frame at (50, 20) over it. Text sits at x 143. Most types use rows
        /// 36 apart starting from y -2, giving 34, 70 and 106. Arcade uses rows 27 apart starting
        /// from y 0, giving 27, 54, 81 and 108, to fit the level line.
        /// </summary>
        public void DrawLeftProfile(ref GameManager.PlayerClass player)
        {
            Rectangle size;
            size = new Rectangle(50, 20, left_profile.Width, left_profile.Height);

            size.X += 24;
            size.Y += 30;
            size.Width = left_guest.Width;
            size.Height = left_guest.Height;
            if (player.picture != null)
            {
                spriteBatch.Draw(player.picture, size, Color.White);
            }
            else
            {
                spriteBatch.Draw(left_guest, size, Color.White);
            }

            size = new Rectangle(50, 20, left_profile.Width, left_profile.Height);
            spriteBatch.Draw(left_profile, size, Color.White);

            int spacer;
            string mtr, str;
            switch (GameManager.winningType)
            {
                case 0://cassic
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 93, size.Y + spacer), Color.WhiteSmoke);
                    // puzzleTime is shown as padded minutes and seconds with unpadded
                    // milliseconds, so 1 min 5 s 7 ms reads 01:05:7.
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 93, size.Y + spacer * 2), Color.WhiteSmoke);
                    spriteBatch.DrawString(font_profile, local_strings.PUZZLECOUNT + " " + player.PuzzleCount.ToString(), new Vector2(size.X + 93, size.Y + spacer * 3), Color.WhiteSmoke);
                    break;
                // Timed, arcade and co-op arcade show the score in the third row; classic,
                // two-player and co-op show the puzzle count.
                case 1://timed
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 93, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 93, size.Y + spacer * 2), Color.WhiteSmoke);
                    spriteBatch.DrawString(font_profile, local_strings.SCORE + " " + player.Score.ToString(), new Vector2(size.X + 93, size.Y + spacer * 3), Color.WhiteSmoke);

                    break;
                case 2://arcade
                    spacer = 27;
                    size.Y -= 20;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 93, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 93, size.Y + spacer * 2), Color.WhiteSmoke);
                    spriteBatch.DrawString(font_profile, local_strings.SCORE + " " + player.Score.ToString(), new Vector2(size.X + 93, size.Y + spacer * 3), Color.WhiteSmoke);
                    spriteBatch.DrawString(font_profile, local_strings.LEVEL + " " + player.Level.ToString(), new Vector2(size.X + 93, size.Y + spacer * 4), Color.WhiteSmoke);
                    break;
                case 3://2 players mode
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 93, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 93, size.Y + spacer * 2), Color.WhiteSmoke);
                    spriteBatch.DrawString(font_profile, local_strings.PUZZLECOUNT + " " + player.PuzzleCount.ToString(), new Vector2(size.X + 93, size.Y + spacer * 3), Color.WhiteSmoke);
                    break;
                case 4://coop
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 93, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 93, size.Y + spacer * 2), Color.WhiteSmoke);
                    spriteBatch.DrawString(font_profile, local_strings.PUZZLECOUNT + " " + player.PuzzleCount.ToString(), new Vector2(size.X + 93, size.Y + spacer * 3), Color.WhiteSmoke);
                    break;
                case 5://coop arcade
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 93, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 93, size.Y + spacer * 2), Color.WhiteSmoke);
                    spriteBatch.DrawString(font_profile, local_strings.SCORE + " " + player.Score.ToString(), new Vector2(size.X + 93, size.Y + spacer * 3), Color.WhiteSmoke);
                    break;
            }
        }

        /// <summary>
        /// Mirrors DrawLeftProfile for the top-right corner. The picture slot's x is 1280 minus
        /// right_guest's width minus 74, the frame's x is 1280 minus right_profile's width minus
        /// 50, and the text starts 23 pixels into the frame.
        /// </summary>
        public void DrawRightProfile(ref GameManager.PlayerClass player)
        {
            Rectangle size = new Rectangle(1280 - right_guest.Width - 50, 20, right_profile.Width, right_profile.Height);

            size.X -= 24;
            size.Y += 30;
            size.Width = right_guest.Width;
            size.Height = right_guest.Height;
            if (player.picture != null)
            {
                spriteBatch.Draw(player.picture, size, Color.White);
            }
            else
            {
                spriteBatch.Draw(right_guest, size, Color.White);
            }

            size = new Rectangle(1280 - right_profile.Width - 50, 20, right_profile.Width, right_profile.Height);
            spriteBatch.Draw(right_profile, size, Color.White);

            int spacer;
            string mtr, str;
            switch (GameManager.winningType)
            {
                case 0://classic
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 23, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 23, size.Y + spacer * 2), Color.WhiteSmoke);

                    spriteBatch.DrawString(font_profile, local_strings.PUZZLECOUNT + " " + player.PuzzleCount.ToString(), new Vector2(size.X + 23, size.Y + spacer * 3), Color.WhiteSmoke);
                    break;
                case 1://timed
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 23, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 23, size.Y + spacer * 2), Color.WhiteSmoke);

                    spriteBatch.DrawString(font_profile, local_strings.SCORE + " " + player.Score.ToString(), new Vector2(size.X + 23, size.Y + spacer * 3), Color.WhiteSmoke);
                    break;
                case 2://arcade
                    spacer = 27;
                    size.Y -= 20;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 23, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 23, size.Y + spacer * 2), Color.WhiteSmoke);

                    spriteBatch.DrawString(font_profile, local_strings.SCORE + " " + player.Score.ToString(), new Vector2(size.X + 23, size.Y + spacer * 3), Color.WhiteSmoke);

                    spriteBatch.DrawString(font_profile, local_strings.LEVEL + " " + player.Level.ToString(), new Vector2(size.X + 23, size.Y + spacer * 4), Color.WhiteSmoke);
                    break;
                case 3://2 players mode
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 23, size.Y + spacer), Color.WhiteSmoke);
                    mtr = player.puzzleTime.Minutes.ToString();
                    if (mtr.Length < 2) mtr = "0" + mtr;
                    str = player.puzzleTime.Seconds.ToString();
                    if (str.Length < 2) str = "0" + str;
                    spriteBatch.DrawString(font_profile, local_strings.TIME+" " + mtr + ":" + str + ":" + player.puzzleTime.Milliseconds.ToString(), new Vector2(size.X + 23, size.Y + spacer * 2), Color.WhiteSmoke);

                    spriteBatch.DrawString(font_profile, local_strings.PUZZLECOUNT + " " + player.PuzzleCount.ToString(), new Vector2(size.X + 23, size.Y + spacer * 3), Color.WhiteSmoke);
                    break;
                // In co-op types 4 and 5 the right panel shows only Player2's gamertag; the time
                // and the count or score appear on Player1's left panel.
                case 4://coop
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 23, size.Y + spacer), Color.WhiteSmoke);
                    break;
                case 5://coop arcade
                    spacer = 36;
                    size.Y -= 22;
                    spriteBatch.DrawString(font_profile, player.GamerTag, new Vector2(size.X + 23, size.Y + spacer), Color.WhiteSmoke);
                    break;

            }
        }

        /// <summary>
        /// Uses the same VictoryScreenFade ramp as the end-of-game screen; once the fade reaches
        /// 0.75 it draws the Paused banner and the three menu rows.
        /// </summary>
        public void DrawPause()
        {
            if (VictoryScreenFade < 0.75f)
            {
                VictoryScreenFade += 0.002f * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));
            }
            else
            {
                spriteBatch.Draw(Black, new Rectangle(0, 0, Background.Width, Background.Height),
                    new Color(new Vector4(1, 1, 1, VictoryScreenFade)));

                spriteBatch.Draw(Paused, new Rectangle((Background.Width / 2) - (Paused.Width / 2), 50, Paused.Width, Paused.Height), Color.White);

                if (GameManager.winningType == 2 || GameManager.winningType == 1 || GameManager.winningType == 5)
                {
                    // Row i comes from the right half of the sheet, row i of three, drawn into a
                    // box half the sheet wide, centred on the viewport, at y 320 + 45 * i. With a
                    // 600 by 180 sheet and a 1280-wide viewport, each box is 300 by 60 at x 490,
                    // and row 1's source is (300, 60, 300, 60).
                    for (int i = 0; i < 3; i++)
                    {
                        if (MenuItem != i)
                        {
                            spriteBatch.Draw(PausedMenuItems2, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - ((PausedMenuItems.Width >> 1) / 2), 320 + (i * 45), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3)
                                , new Rectangle(PausedMenuItems.Width / 2, i * (PausedMenuItems.Height / 3), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3), Color.White);

                        }
                        else
                        {
                            // The selected row gets the cursor first, spun about its own centre,
                            // at 5 pixels left of the row's left edge and at y 350 + 45 * i; the
                            // row image is then drawn over it. Selected and unselected rows use
                            // the same source area, so the cursor alone marks the choice. For row
                            // 1 in the example above, the cursor centre lands at (485, 395).
                            Rectangle cursorSize = new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (PausedMenuItems.Width >> 1) / 2 - 5, 350 + (i * 45), Cursor.Width, Cursor.Height);

                            spriteBatch.Draw(Cursor, cursorSize, null, Color.White, CursorRotation, new Vector2(cursorSize.Width / 2, cursorSize.Height / 2), SpriteEffects.None, 0);

                            spriteBatch.Draw(PausedMenuItems2, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - ((PausedMenuItems.Width >> 1) / 2), 320 + (i * 45), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3)
                                , new Rectangle(PausedMenuItems.Width / 2, i * (PausedMenuItems.Height / 3), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3), Color.White);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (MenuItem != i)
                        {
                            spriteBatch.Draw(PausedMenuItems, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - ((PausedMenuItems.Width >> 1) / 2), 320 + (i * 45), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3)
                                , new Rectangle(PausedMenuItems.Width / 2, i * (PausedMenuItems.Height / 3), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3), Color.White);

                        }
                        else
                        {
                            Rectangle cursorSize = new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (PausedMenuItems.Width >> 1) / 2 - 5, 350 + (i * 45), Cursor.Width, Cursor.Height);

                            spriteBatch.Draw(Cursor, cursorSize, null, Color.White, CursorRotation, new Vector2(cursorSize.Width / 2, cursorSize.Height / 2), SpriteEffects.None, 0);


                            spriteBatch.Draw(PausedMenuItems, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - ((PausedMenuItems.Width >> 1) / 2), 320 + (i * 45), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3)
                            , new Rectangle(PausedMenuItems.Width / 2, i * (PausedMenuItems.Height / 3), PausedMenuItems.Width >> 1, PausedMenuItems.Height / 3), Color.White);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
