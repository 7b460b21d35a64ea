/*
 * Holds the game's global settings and persists the two volume values as GameOptions.xml inside
 * the storage container named FolderID. LoadOptions replaces the static gameOptions with the
 * deserialized file when one exists. WriteOptions deletes and rewrites the file from gameOptions,
 * CheckIfFileExist writes a default file when none exists, and ResetGameOptions deletes it. Each
 * method opens its own container through GameManager.highScores.storageDevice, so that device must
 * be selected first; only WriteOptions checks it for null and connection. The other statics are
 * read elsewhere, such as DifficultyLevel and Difficulty by the puzzle worker thread.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;
using Sudoku.Managers;

namespace Sudoku.Helpers
{
    public class GameOptions
    {
        #region Difficulties
        public enum BoardTypes
        {
            Standard,
            Grey,
            Colorful,
            Egyption,
            Japanese
        }

        public enum PieceTypes
        {
            Standard,
            Roman,
            Picture_1,
            Picture_2,
            Picture_3,
            Letters
        }
        
        #endregion

        /// <summary>
        /// Indexed by DifficultyLevel (0 to 4). X is the minimum and Y the maximum number of holes
        /// the puzzle generator cuts from a solved grid, so level 3 asks for 40 to 55 empty cells.
        /// </summary>
        public static Vector2[] Difficulty = new Vector2[] {new Vector2(10, 20),
                                                            new Vector2(20, 30),
                                                            new Vector2(30, 40),
                                                            new Vector2(40, 55),
                                                            new Vector2(55, 59)    };

        /// <summary>
        /// Raised by GameManager after every second level-up, and capped there at 4, the last index
        /// of Difficulty.
        /// </summary>
        public static int DifficultyLevel = 0;
        public static string GameTitle = "Couples Sudoku";
        public static string FolderID = "CouplesSudokuGameSaves";
        public static float PadDelay = 300;

        //0, 1/4 4, 1/2 3, 1, 1.5, 2
        public static float[] SoundLevels = { 0, 0.25f, 0.5f, 1, 1.5f, 2 };
        /// <summary>
        /// The only settings written to and read from GameOptions.xml; XmlSerializer stores these
        /// public fields.
        /// </summary>
        public class SavedOptions
        {
            public int musicVolume = 5;
            public int effectVolume = 5;
        }
        public static GameOptions.SavedOptions gameOptions = new GameOptions.SavedOptions();

        /// <summary>
        /// Stored as the int value of the enum rather than as the enum itself.
        /// </summary>
        public static int PieceStyle = (int)GameOptions.PieceTypes.Standard;
        public static int BoardStyle = (int)GameOptions.BoardTypes.Standard;
     
        
        /// <summary>
        /// Writes a file holding default volumes only when the folder has none, leaving an existing
        /// file and the current gameOptions untouched.
        /// </summary>
        public static void CheckIfFileExist()
        {
            using (StorageContainer container = Sudoku.Managers.GameManager.highScores.storageDevice.OpenContainer(FolderID))
            {
                string gameOptionFilename = Path.Combine(container.Path, "GameOptions.xml");

                if (!File.Exists(gameOptionFilename))
                {
                    // WriteOptions opens its own container for the same folder, so this one is
                    // released before that call.
                    container.Dispose();
                    gameOptions = new SavedOptions(); 
                    WriteOptions();
                }
                container.Dispose();
            }
        }

        public static void WriteOptions()
        {
            // Without a selected and connected device the call writes nothing and reports nothing
            // to the caller.
            if (Sudoku.Managers.GameManager.highScores.storageDevice != null)
            {
                if (Managers.GameManager.highScores.storageDevice.IsConnected)
                {
                    using (StorageContainer container = Sudoku.Managers.GameManager.highScores.storageDevice.OpenContainer(FolderID))
                    {
                        // Add the container path to our filename.
                        string gameOptionFilename = Path.Combine(container.Path, "GameOptions.xml");

                        // Delete it so that we start with an empty file.
                        if (File.Exists(gameOptionFilename))
                            File.Delete(gameOptionFilename);

                        // Create the file.
                        using (FileStream stream = File.Create(gameOptionFilename))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SavedOptions));
                            serializer.Serialize(stream, gameOptions);
                            stream.Close();
                        }
                        container.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when opening or deserializing throws, and gameOptions then keeps its
        /// previous values. A missing file still returns true, with the current values kept.
        /// </summary>
        public static bool LoadOptions()
        {
            try
            {
                using (StorageContainer container = Sudoku.Managers.GameManager.highScores.storageDevice.OpenContainer(FolderID))
                {
                    // Add the container path to our filename.
                    string gameOptionFilename = Path.Combine(container.Path, "GameOptions.xml");
                    if (File.Exists(gameOptionFilename))
                    {
                        using (var stream2 = File.Open(gameOptionFilename, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SavedOptions));
                            gameOptions = (SavedOptions)serializer.Deserialize(stream2);
                            serializer = null;
                            stream2.Close();
                        }
                    }
                    container.Dispose();
                    return true;
                }
            }
            catch //Catches an error when bad file loaded : Seems to happen in the xbox
            {
                return false;
            }
        }

        /// <summary>
        /// After deletion, the next CheckIfFileExist call writes a default file again.
        /// </summary>
        public static void ResetGameOptions()
        {
            using (StorageContainer container = Sudoku.Managers.GameManager.highScores.storageDevice.OpenContainer(FolderID))
            {
                string gameOptionFilename = Path.Combine(container.Path, "GameOptions.xml");

                if (File.Exists(gameOptionFilename))
                    File.Delete(gameOptionFilename);
                container.Dispose();
            }
        }
    }
}
