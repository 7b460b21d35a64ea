/*
 * Runs a one- or two-player Sudoku game through static state shared by the screens and by one
 * background thread per player. CreateGame builds the players for gameMode and winningType, and
 * each player's WorkerThread keeps filling that player's PuzzleQueue. CheckIfNewPuzzleNeeded takes
 * the next queued puzzle when the scroll is closed and accumulates solve time. Once Solved is set,
 * it awards score, experience and levels. ProcessScrollAnimations opens and closes the scroll and
 * flags it closed again. Other methods judge entries, insert into highScores' ten-entry tables and
 * apply each mode's game-over rule.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Sudoku.Managers
{
    public class GameManager
    {
        public static int winningType;
        public static int gameMode;
        public static GameTime gameTime;

        public static float BGTime = 0.0f;
        public static double TrialTime = 300000; //5 minutes
        public static bool TriggeredUpSell = false;

        public static AudioManager audioManager = new AudioManager();
        public static Sudoku.Helpers.LoadSave GameSaver = new Sudoku.Helpers.LoadSave();
        public static Language defaultLanguage = Language.English;

        public static bool GoToHighScoresScreen = false;
        public static int HighlightMenu = 0;

        public static double SearchTime = 0;
        public static double BugRespawnTime = 5000; //Will respawn after 5 seconds.


        public static bool VictoryScreen = false;

        public static bool isPaused = false;

        //Intialize High scores
        public static Sudoku.Helpers.HighScores highScores = new Sudoku.Helpers.HighScores();
        /// <summary>
        /// Points per solved puzzle, indexed by GameMPSel (0 to 5) and puzzle difficulty (0 to 4);
        /// the same value also counts toward experience outside timed modes.
        /// </summary>
        public static int[,] ScoringSystem = new int[6, 5];
        public static int[] GameMinutesPuzzles = new int[] { 2, 4, 8, 16, 32, 64 };
        /// <summary>
        /// Milliseconds per difficulty within which a solve earns a time bonus: two minutes at
        /// difficulty 0, up to twenty minutes at difficulty 4.
        /// </summary>
        public static int[] baseBonusTime = new int[] { 120000, 180000, 300000, 600000, 1200000 };
        /// <summary>
        /// The experience a player must exceed to gain a level, indexed by the difficulty of the
        /// puzzle just solved; experience then restarts at zero.
        /// </summary>
        public static int[] ExpNeededToLevel = new int[] { 5000, 4000, 3000, 1500, 2500 };
        public static int GameMPSel = 0;

        public static bool isStorageDeviceConnected = false;
        /// <summary>
        /// When true, the high-score checks leave every table unchanged.
        /// </summary>
        public static bool isNotSelectingDevice = false;

        /// <summary>
        /// Milliseconds left in timed and arcade modes. A level-up adds time, capped at 900000
        /// (fifteen minutes).
        /// </summary>
        public static double TimeRemaining = 0;
        /// <summary>
        /// Shared by both players. Arcade mistakes lower it, level-ups restore it up to 3, and zero
        /// ends an arcade game.
        /// </summary>
        public static int Health = 3;
        public static int PuzzlesNeededToWin = 0;
        /// <summary>
        /// The most puzzles each worker thread keeps ready in a player's queue.
        /// </summary>
        public static int PuzzleQueueCount = 20;

        public static PlayerClass Player1 = new PlayerClass();
        public static PlayerClass Player2 = new PlayerClass();

        /// <summary>
        /// One player's board, scores, animations and generator state. The player's worker thread
        /// reads and fills PuzzleQueue and uses SolutionGen and PuzzleGen.
        /// </summary>
        public class PlayerClass
        {
            public Sudoku.Helpers.Scroll Scroll;
            /// <summary>
            /// Puzzle holds the given digits with null for holes, and Solution holds the full grid.
            /// PlayerAnswers starts as a copy of Puzzle and takes the player's entries. All of them
            /// are indexed [column, row].
            /// </summary>
            public int?[,] Puzzle = new int?[9, 9];
            public int?[,] Solution = new int?[9, 9];
            public int?[,] PlayerAnswers = new int?[9, 9];
            /// <summary>
            /// Marks cells already penalised, so each wrong cell adds to PenaltyScore once; the
            /// marks are cleared only when the player is created.
            /// </summary>
            public bool[,] GivenPenalty = new bool[9, 9];
            public int CurrentPuzzleDifficulty;
            public List<PuzzleClass> PuzzleQueue = new List<PuzzleClass>();
            public System.Threading.Thread PuzzleThread;
            public bool PuzzleGenerated;
            public bool isPlayerReady;
            public int Level = 1;
            public int Experience;
            /// <summary>
            /// Counts level-ups since the last rise in GameOptions.DifficultyLevel; two level-ups
            /// raise it and reset this to 0.
            /// </summary>
            public int DLevel;
            public bool Solved = true;
            public int Score;
            public int BonusScore;
            public int PenaltyScore;
            public int PuzzleCount;
            /// <summary>
            /// Milliseconds not yet folded into puzzleTime; anything collected while the scroll
            /// animates is discarded.
            /// </summary>
            public float Time;
            public TimeSpan puzzleTime = new TimeSpan();
            public int playerIndex;
            public GameDefaults gameDefaults;
            public Solution SolutionGen = new Solution();
            public PuzzleGenerator PuzzleGen = new PuzzleGenerator();
            /// <summary>
            /// The worker thread keeps generating while this is true.
            /// </summary>
            public bool ThreadRunning = true;
            /// <summary>
            /// Row of the entry just added to a score table, used to highlight it.
            /// </summary>
            public int? Highlightscore = null;
            public string GamerTag;
            public Texture2D picture;
            /// <summary>
            /// True while no puzzle is open; only then is the next one taken from the queue.
            /// </summary>
            public bool isPuzzleClosed = true;
            /// <summary>
            /// Lowered by one per level-up, never below 2.
            /// </summary>
            public int SpawnChance = 10;

            public float gamePadDelayX;
            public float gamePadDelayY;

            //Bug
            public Sudoku.Helpers.RenderBug Bug = new Sudoku.Helpers.RenderBug();
            public bool BugSpawned;
            public double BugSpawnTime;

            //Animations
            public Sudoku.Helpers.Animation aniNewRecord;
            public Sudoku.Helpers.Animation aniTopTen;
            public Sudoku.Helpers.Animation aniIncorrect;
            public Sudoku.Helpers.Animation aniBrokenPencil;
        }
        /// <summary>
        /// One generated puzzle with its solution and the DifficultyLevel in force when the worker
        /// made it.
        /// </summary>
        public class PuzzleClass
        {
            public int?[,] Puzzle = new int?[9, 9];
            public int?[,] Solution = new int?[9, 9];
            public int QueuedPuzzleDifficulty;
        }

        /// <summary>
        /// In co-op modes (winningType 4, CoOpFreePlay, or 5, CoOpTimed), both scrolls share one
        /// position and Player2's cursor starts at the bottom-right cell (8, 8). Other multiplayer
        /// modes place the scrolls side by side. Single player creates only Player1. Health returns
        /// to 3 after any of these.
        /// </summary>
        public static void CreateGame()
        {
            switch (gameMode)
            {
                case (int)GameModes.SinglePlayer:
                    CreatePlayer(ref Player1, new Vector2(365, 105));
                    break;
                case (int)GameModes.MultiPlayer:
                    if (winningType == 4 || winningType == 5)
                    {
                        CreatePlayer(ref Player1, new Vector2(365, 105));
                        CreatePlayer(ref Player2, new Vector2(365, 105));
                        Player2.Scroll.SelCol = 8;
                        Player2.Scroll.SelRow = 8;
                    }
                    else
                    {
                        CreatePlayer(ref Player2, new Vector2(640, 105));
                        CreatePlayer(ref Player1, new Vector2(75, 105));
                    }
                    break;
            }
            Health = 3;
        }

        /// <summary>
        /// Clears the penalty marks, starts the player's puzzle thread and builds the scroll,
        /// closed and idle, at the given screen position. The thread is named after playerIndex,
        /// which WorkerThread compares with Player1.playerIndex to pick its player. The two players
        /// therefore need different indices for Player2's thread to serve Player2.
        /// </summary>
        private static void CreatePlayer(ref PlayerClass player, Vector2 screenLocation)
        {
            player.PuzzleGenerated = false;
            for (int r = 0; r < 9; ++r)
            {
                for (int c = 0; c < 9; ++c)
                    player.GivenPenalty[r,c] = false;
            }
            WorkerThread worker = new WorkerThread();
            player.PuzzleThread = new Thread(worker.CreatePuzzleThread);
            player.PuzzleThread.Name = player.playerIndex.ToString();
            player.PuzzleThread.Start();
            player.Scroll = new Sudoku.Helpers.Scroll(ref player);
            player.Scroll.Location = screenLocation;
            player.Scroll.IsAnimating = false;
            player.Scroll.IsOpening = false;
        }

        /// <summary>
        /// Starts a fresh generator thread for an existing player, under the same naming rule as
        /// CreatePlayer, and lets its loop run.
        /// </summary>
        public static void CreatePuzzleThread(ref PlayerClass player)
        {
            WorkerThread worker = new WorkerThread();
            player.PuzzleThread = new Thread(worker.CreatePuzzleThread);
            player.PuzzleThread.Name = player.playerIndex.ToString();
            player.PuzzleThread.Start();
            player.ThreadRunning = true;
        }

        /// <summary>
        /// Advances one player's puzzle cycle. It takes a puzzle when the scroll is closed, counts
        /// time only while the scroll is still, and scores a solved puzzle once the closing scroll
        /// has rolled up far enough.
        /// </summary>
        public static void CheckIfNewPuzzleNeeded(ref PlayerClass player)
        {
            if (player.isPuzzleClosed)
            {
                // In co-op, one call fills both players' boards from Player1's queue.
                if (winningType == 4 || winningType == 5)
                {
                    if (GetPuzzleFromQueueCoOp(ref player))
                    {
                        player.Scroll.AnimationTime = 0;
                        player.Time = 0;
                        player.puzzleTime = new TimeSpan();
                        player.Scroll.IsAnimating = true;
                        player.Scroll.IsOpening = true;
                        player.isPuzzleClosed = false;
                        player.Solved = false;
                    }
                }
                else
                {
                    if (GetPuzzleFromQueue(ref player))
                    {
                        player.Scroll.AnimationTime = 0;
                        player.Time = 0;
                        player.puzzleTime = new TimeSpan();
                        player.Scroll.IsAnimating = true;
                        player.Scroll.IsOpening = true;
                        player.isPuzzleClosed = false;
                        player.Solved = false;
                    }
                }
            }
            // Time gathered during the opening or closing animation is dropped, so only time with
            // the scroll still counts toward puzzleTime.
            if (player.Scroll.IsAnimating)
            {
                player.Time = 0;
            }

            
            if (!player.Scroll.IsAnimating)
            {
                // Time is treated as milliseconds and truncated by the cast, so 16.7 adds 16 ms.
                player.puzzleTime += new TimeSpan(0, 0, 0, 0, (int)player.Time);
                player.Time = 0;
            }

            // Keeping IsAnimating on with IsOpening off makes ProcessScrollAnimations roll the
            // scroll up before the score is given.
            if (player.Solved)
            {
                player.Scroll.IsAnimating = true;
                player.Scroll.IsOpening = false;

                // Scoring waits until the paper has rolled up to 150 or less;
                // ProcessScrollAnimations then finishes closing it at 100.
                if (player.Scroll.PaperBottom <= 150)
                {
                    if (player.PuzzleQueue.Count > 0)
                    {
                        #region GiveScore
                        player.PuzzleCount += 1;
                        // Free-play modes count the puzzle but give no score, bonus or experience.
                        if (winningType != (int)WinningType.Freeplay && winningType != (int)WinningType.CoOpFreePlay)
                        {
                            player.Score += ScoringSystem[GameMPSel, player.CurrentPuzzleDifficulty];
                            double bonus = 0;

                            // Example at difficulty 0 (120000 ms): a 30000 ms solve gives (1 -
                            // 0.25) x 5000 = 3750. That is reduced by 100 per penalised cell, so
                            // two wrong cells leave 3550. A solve at or past the limit gives
                            // nothing.
                            if (player.puzzleTime.TotalMilliseconds < baseBonusTime[player.CurrentPuzzleDifficulty])
                            {
                                double tempBonus = (player.puzzleTime.TotalMilliseconds / baseBonusTime[player.CurrentPuzzleDifficulty]);
                                double tempBonusFlip = 1.0 - tempBonus;
                                bonus = (5000.0 * tempBonusFlip);

                    

                                bonus -= (player.PenaltyScore * 100);
                            }
                            else
                            {
                                bonus = 0;
                            }
                            // A bonus driven to zero or below by penalties is never subtracted
                            // from the score. CoOpTimed adds half of it, so 3550 adds 1775.
                            if (bonus > 0)
                            {
                                if (winningType == (int)WinningType.CoOpTimed)
                                    player.Score += (int)bonus / 2;
                                else
                                    player.Score += (int)bonus;

                                // Experience is the bonus plus the base points. Timed modes
                                // neither gain experience here nor level up below.
                                if (winningType != (int)WinningType.Timed && winningType != (int)WinningType.CoOpTimed)
                                    player.Experience += ((int)bonus + ScoringSystem[GameMPSel, player.CurrentPuzzleDifficulty]);
                            }

                            if (winningType != (int)WinningType.Timed && winningType != (int)WinningType.CoOpTimed)
                            {
                                // Example: experience of 3200 after a difficulty 2 puzzle
                                // (threshold 3000) gives a level-up. Experience restarts at 0, and
                                // 120000 x 3 = 360000 ms are added to TimeRemaining.
                                if (player.Experience > ExpNeededToLevel[player.CurrentPuzzleDifficulty])
                                {
                                    player.Level += 1;
                                    player.SpawnChance -= 1;
                                    if (player.SpawnChance < 2)
                                        player.SpawnChance = 2;
                                    player.DLevel += 1;
                                    if (Health < 3)
                                        Health += 1;
                                    // Every second level-up raises the difficulty of puzzles
                                    // generated afterwards; puzzles already queued keep the
                                    // difficulty stored with them.
                                    if (player.DLevel >= 2)
                                    {
                                        if (Helpers.GameOptions.DifficultyLevel < 4)
                                            Helpers.GameOptions.DifficultyLevel += 1;
                                        player.DLevel = 0;
                                    }
                                    player.Experience = 0;
                                    TimeRemaining += (120000 * (player.CurrentPuzzleDifficulty + 1));
                                    if (TimeRemaining > 900000)
                                        TimeRemaining = 900000;

                                    
                                }
                            }
                        }
                        #endregion

                        // Cleared so the score is given once per solved puzzle, and the next
                        // puzzle's bonus counts only its own penalised cells.
                        player.Solved = false;
                        player.PenaltyScore = 0;
                        player.Scroll.IsAnimating = true;
                        player.Scroll.IsOpening = false;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the head of the queue into the board, starts PlayerAnswers from the givens and
        /// removes the head. On an empty queue it marks the puzzle closed, so a later call tries
        /// again.
        /// </summary>
        public static bool GetPuzzleFromQueue(ref PlayerClass player)
        {
            // The worker thread adds to the queue under the same lock.
            lock (player.PuzzleQueue)
            if (player.PuzzleQueue.Count > 0)
            {
                player.Puzzle = player.PuzzleGen.CopyPuzzle(player.PuzzleQueue[0].Puzzle, player.Puzzle);
                player.Solution = player.PuzzleGen.CopyPuzzle(player.PuzzleQueue[0].Solution, player.Solution);
                player.PlayerAnswers = new int?[9,9];
                player.PlayerAnswers = player.PuzzleGen.CopyPuzzle(player.Puzzle, player.PlayerAnswers);
                player.CurrentPuzzleDifficulty = player.PuzzleQueue[0].QueuedPuzzleDifficulty;
                player.PuzzleQueue.RemoveAt(0);
                return true;
            }
            else
            {
                player.isPuzzleClosed = true;
                return false;
            }
        }

        /// <summary>
        /// Gives both players copies of the head of Player1's queue at one difficulty, so they work
        /// on the same puzzle, then removes the head of the passed player's queue.
        /// </summary>
        public static bool GetPuzzleFromQueueCoOp(ref PlayerClass player)
        {
            lock (player.PuzzleQueue)
            if (player.PuzzleQueue.Count > 0)
            {
                //Player 1
                Player1.Puzzle = player.PuzzleGen.CopyPuzzle(Player1.PuzzleQueue[0].Puzzle, Player1.Puzzle);
                Player1.Solution = Player1.PuzzleGen.CopyPuzzle(Player1.PuzzleQueue[0].Solution, Player1.Solution);
                Player1.PlayerAnswers = new int?[9, 9];
                Player1.PlayerAnswers = player.PuzzleGen.CopyPuzzle(Player1.Puzzle, Player1.PlayerAnswers);

                //Player 2
                Player2.Puzzle = player.PuzzleGen.CopyPuzzle(Player1.PuzzleQueue[0].Puzzle, Player2.Puzzle);
                Player2.Solution = Player1.PuzzleGen.CopyPuzzle(Player1.PuzzleQueue[0].Solution, Player2.Solution);
                Player2.PlayerAnswers = new int?[9, 9];
                Player2.PlayerAnswers = player.PuzzleGen.CopyPuzzle(Player1.Puzzle, Player2.PlayerAnswers);

                Player1.CurrentPuzzleDifficulty = Player1.PuzzleQueue[0].QueuedPuzzleDifficulty;
                Player2.CurrentPuzzleDifficulty = Player1.PuzzleQueue[0].QueuedPuzzleDifficulty;
                player.PuzzleQueue.RemoveAt(0);
                return true;
            }
            else
            {
                player.isPuzzleClosed = true;
                return false;
            }
        }

        /// <summary>
        /// Each time more than 5 ms have built up, PaperBottom moves by the elapsed milliseconds
        /// and the frame steps. Frames cycle 1 to 7 when opening and count down through 0 back to 7
        /// when closing. Opening stops once PaperBottom reaches Height. Closing stops at 100 and
        /// sets isPuzzleClosed, which lets CheckIfNewPuzzleNeeded take the next puzzle.
        /// </summary>
        public static void ProcessScrollAnimations(ref PlayerClass player, int Height, float currentFade)
        {
            if (player.Scroll.IsAnimating)
            {
                // No time is accumulated while a fade runs, so the scroll resumes where it
                // stopped.
                if (currentFade > 0)
                    return;
                player.Scroll.AnimationTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                if (player.Scroll.IsOpening)
                {
                    if (player.Scroll.PaperBottom < Height)
                    {
                        if (player.Scroll.AnimationTime > 5)
                        {
                            if (player.Scroll.CurrentFrame < 7)
                                player.Scroll.CurrentFrame += 1;
                            else
                                player.Scroll.CurrentFrame = 1;
                            player.Scroll.PaperBottom += (int)player.Scroll.AnimationTime;
                            player.Scroll.AnimationTime = 0;
                        }
                    }
                    else
                    {
                        player.Scroll.IsOpening = false;
                        player.Scroll.IsAnimating = false;
                    }
                }
                else
                {
                    if (player.Scroll.PaperBottom < 100)
                        player.Scroll.PaperBottom = 100;
                    if (player.Scroll.PaperBottom > 100)
                    {
                        if (player.Scroll.AnimationTime > 5)
                        {
                            if (player.Scroll.CurrentFrame > 0)
                                player.Scroll.CurrentFrame -= 1;
                            else
                                player.Scroll.CurrentFrame = 7;
                            player.Scroll.PaperBottom -= (int)player.Scroll.AnimationTime;
                            player.Scroll.AnimationTime = 0;
                        }
                    }
                    else
                    {
                        player.isPuzzleClosed = true;
                        // IsOpening is set in advance so that the next animation started here
                        // opens the scroll.
                        player.Scroll.IsOpening = true;
                        player.Scroll.IsAnimating = false;
                    }
                }
            }
            // Applied in every state; a step can overshoot Height by up to its elapsed
            // milliseconds.
            if (player.Scroll.PaperBottom > 550)
                player.Scroll.PaperBottom = 550;
        }

        /// <summary>
        /// Returns true only when all 81 answers equal the solution. Success also despawns the bug
        /// and returns it to its spawn point.
        /// </summary>
        public static bool CheckSolved(ref PlayerClass player)
        {
            for (int y = 0; y < 9; ++y)
            {
                for (int x = 0; x < 9; ++x)
                {
                    if (player.PlayerAnswers[x, y] != player.Solution[x, y])
                        return false;
                }
            }

            player.BugSpawned = false;
            player.BugSpawnTime = 0;
            player.Bug.FinalLoc = player.Bug.spawnLoc;
            player.Bug.BugLoc = player.Bug.spawnLoc;

            return true;
        }

        /// <summary>
        /// Judges only the selected cell. In Arcade, a wrong digit is erased and costs one Health
        /// every time, while PenaltyScore, which lowers the time bonus, grows only once per cell.
        /// </summary>
        public static void CheckEnteredWrong(ref PlayerClass player)
        {
            if (player.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] != player.Solution[player.Scroll.SelCol, player.Scroll.SelRow])
            {
                if (winningType == (int)WinningType.Arcade)
                {
                    player.PlayerAnswers[player.Scroll.SelCol, player.Scroll.SelRow] = null;
                    Health -= 1;

                    //Play broken pencil Animation
                    player.aniBrokenPencil.Location = new Vector2(61 + player.Scroll.Location.X + (player.Scroll.SelCol * 48) + 24, 83 + player.Scroll.Location.Y + (player.Scroll.SelRow * 48) + 24);
                    player.aniBrokenPencil.PlayerIndex = player.playerIndex;
                    player.aniBrokenPencil.Play(true);
                }

                if (!player.GivenPenalty[player.Scroll.SelCol, player.Scroll.SelRow])
                {
                    player.GivenPenalty[player.Scroll.SelCol, player.Scroll.SelRow] = true;
                    player.PenaltyScore += 1;
                }
            }
        }

        /// <summary>
        /// A board with any empty cell counts as correct, so the incorrect animation plays only for
        /// a full board holding at least one wrong digit.
        /// </summary>
        public static bool CheckIfCorrect(ref PlayerClass player)
        {
            int tally = 0;
            for (int r = 0; r < 9; ++r)
            {
                for (int c = 0; c < 9; ++c)
                {
                    if (player.PlayerAnswers[c, r] == null)
                        return true;
                    if (player.PlayerAnswers[c, r] == player.Solution[c, r])
                        tally += 1;
                }
            }

            if (tally == 81)
                return true;
            player.aniIncorrect.Play();
            return false;
        }

        /// <summary>
        /// Inserts the solve time before the first slower entry among the ten best times for this
        /// difficulty, then drops the last entry so ten remain. First place plays the new-record
        /// animation and other places the top-ten one. WriteScore is not called here.
        /// </summary>
        public static void CheckHighScore(ref PlayerClass player)
        {
            //test for high score
            if (!isNotSelectingDevice)
            {
                for (int b = 0; b < 10; ++b)
                {
                    TimeSpan prevTime = highScores.convertToTimeSpan(highScores.finalScores.Difficulty[player.CurrentPuzzleDifficulty].loadedBestTime[b].Time);
                    if (player.puzzleTime < prevTime)
                    {
                        //make a new "High Score"
                        Helpers.HighScores.BestTime newBT = new Helpers.HighScores.BestTime();
                        newBT.Name = player.GamerTag;
                        newBT.TimeStamp = DateTime.Now;
                        newBT.Time = highScores.convertToTimeSpan2(player.puzzleTime);

                        //Insert into correct spot
                        highScores.finalScores.Difficulty[player.CurrentPuzzleDifficulty].loadedBestTime.Insert(b, newBT);

                        //remove the 11th
                        highScores.finalScores.Difficulty[player.CurrentPuzzleDifficulty].loadedBestTime.RemoveAt(10);
                        if (b == 0)
                            player.aniNewRecord.Play();
                        else
                            player.aniTopTen.Play();

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The same insertion on the arcade table, storing Level. WriteScore is called whether or
        /// not an entry was added.
        /// </summary>
        public static void CheckHighScoreArcade(ref PlayerClass player)
        {
            //test for high score
            if (!isNotSelectingDevice)
            {
                for (int b = 0; b < 10; ++b)
                {
                    int prevScore = highScores.finalScores.loadedArcadeHighestScore[b].Score;
                    if (player.Score > prevScore)
                    {
                        //make a new "High Score"
                        Helpers.HighScores.HighestScore newBT = new Helpers.HighScores.HighestScore();
                        newBT.Name = player.GamerTag;
                        newBT.TimeStamp = DateTime.Now;
                        newBT.Score = player.Score;
                        newBT.Level = player.Level;

                        //Insert into correct spot
                        highScores.finalScores.loadedArcadeHighestScore.Insert(b, newBT);

                        //remove the 11th
                        highScores.finalScores.loadedArcadeHighestScore.RemoveAt(10);

                        // Asks the menu to open the high-score screen with the new row
                        // highlighted.
                        GoToHighScoresScreen = true;
                        player.Highlightscore = b;
                        HighlightMenu = 1;

                        break;
                    }
                }
                highScores.WriteScore();
            }
        }

        /// <summary>
        /// Like the arcade check but on the timed table, where the Level field holds PuzzleCount.
        /// </summary>
        public static void CheckHighScoreTimed(ref PlayerClass player)
        {
            //test for high score
            if (!isNotSelectingDevice)
            {
                for (int b = 0; b < 10; ++b)
                {
                    int prevScore = highScores.finalScores.loadedHighestScores[b].Score;
                    if (player.Score > prevScore)
                    {
                        //make a new "High Score"
                        Helpers.HighScores.HighestScore newBT = new Helpers.HighScores.HighestScore();
                        newBT.Name = player.GamerTag;
                        newBT.TimeStamp = DateTime.Now;
                        newBT.Score = player.Score;
                        newBT.Level = player.PuzzleCount;

                        //Insert into correct spot
                        highScores.finalScores.loadedHighestScores.Insert(b, newBT);

                        //remove the 11th
                        highScores.finalScores.loadedHighestScores.RemoveAt(10);

                        GoToHighScoresScreen = true;
                        player.Highlightscore = b;
                        HighlightMenu = 2;

                        break;
                    }
                }
                highScores.WriteScore();
            }
        }

        /// <summary>
        /// Free-play modes have no end condition here. FirstToN ends for the player whose
        /// PuzzleCount reaches PuzzlesNeededToWin.
        /// </summary>
        public static bool CheckGameOver(ref PlayerClass player)
        {
            switch (winningType)
            {
                case (int)WinningType.Timed:
                    if (TimeRemaining <= 0)
                        return true;
                    break;
                case (int)WinningType.Arcade:
                    if (TimeRemaining <= 0 || Health <= 0)
                        return true;
                    break;
                case (int)WinningType.FirstToN:
                    if (player.PuzzleCount >= PuzzlesNeededToWin)
                        return true;
                    break;
                case (int)WinningType.CoOpTimed:
                    if (TimeRemaining <= 0)
                        return true;
                    break;
            }
            return false;
        }

        public enum GameModes
        {
            SinglePlayer,
            MultiPlayer
        }

        public enum WinningType
        {
            Freeplay,
            Timed,
            Arcade,
            FirstToN,
            CoOpFreePlay,
            CoOpTimed
        }

        public enum Language
        {
            English,
            Japanese
        }

        /// <summary>
        /// Returns the indices, 0 to 3, of connected gamepads in ascending order.
        /// </summary>
        public static List<int> GetActiveControllers(InputManager inputManager)
        {
            List<int> tempList = new List<int>();

            for (int i = 0; i < 4; ++i)
            {
                if (inputManager.currentState.padState[i].IsConnected)
                    tempList.Add(i);
            }

            return tempList;
        }

    }
}
