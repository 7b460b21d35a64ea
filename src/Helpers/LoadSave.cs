/*
 * Holds one snapshot of a game in progress in CurrentGameState: both players, the mode, win and
 * selection settings, health, remaining time and puzzle counts, plus flags saying whether a save
 * exists and whether play should resume from it.
 */
using Sudoku.Managers;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;


namespace Sudoku.Helpers
{
    public class LoadSave
    {
        public SavedGameState CurrentGameState = new SavedGameState();

        public class SavedGameState
        {
            public GameManager.PlayerClass Player1 = new GameManager.PlayerClass();
            public GameManager.PlayerClass Player2 = new GameManager.PlayerClass();
            public bool isGameSaved = false;
            public bool returnToGame = false;
            public int gameMode;
            public int winningType;
            public int GameMPSel;
            /// <summary>
            /// A fresh snapshot starts with 3 health.
            /// </summary>
            public int Health = 3;
            public double TimeRemaining;
            public int PuzzlesNeededToWin;
            public int PuzzleQueueCount;
        }
    }
}
