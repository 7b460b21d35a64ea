/*
 * Keeps the game's leaderboards in memory and saves and loads them as one XML file,
 * Highscores.xml, in the storage container named by GameOptions.FolderID. ConnectToStorageDevice
 * fills the lists with placeholders and asks the player for a device. When the selector closes,
 * ConnectedToDevice creates the file if it is absent and loads it; if the load fails it deletes,
 * recreates and reloads the file, then runs the same sequence for the game options. Each file
 * operation opens its own container and recomputes the path. CheckIfFileExist and ResetHighScores
 * open the container without checking for a device first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;
using Sudoku.Managers;

namespace Sudoku.Helpers
{
    public class HighScores
    {
        /// <summary>
        /// Set to the file path inside the container each time a container is opened; it stays
        /// empty until the first open.
        /// </summary>
        public String highscoresPath = "";
        /// <summary>
        /// Assigned only in ConnectedToDevice and null until the player picks a device; WriteScore
        /// and CheckStorageDeviceConnected test it before use.
        /// </summary>
        public StorageDevice storageDevice;

        /// <summary>
        /// Holds a time as separate integer fields so XmlSerializer writes them as plain numbers.
        /// Each part defaults to 9999, so an unset entry converts to a span of more than 10,000
        /// days.
        /// </summary>
        [Serializable]
        public class TimeSpan2
        {
            public int Days = 9999;
            public int Hours = 9999;
            public int Minutes = 9999;
            public int Seconds = 9999;
            public int Milliseconds = 9999;
        }

        [Serializable]
        public class BestTime
        {
            public string Name = "";
            public TimeSpan2 Time = new TimeSpan2();
            public DateTime TimeStamp = new DateTime();
        }

        [Serializable]
        public class BestTimeCoOp 
        {
            public string Name1 = "";
            public string Name2 = "";
            public TimeSpan2 Time = new TimeSpan2();
            public DateTime TimeStamp = new DateTime();
        }

        /// <summary>
        /// A fresh entry has score 0, level 0 and an empty name.
        /// </summary>
        [Serializable]
        public class HighestScore
        {
            public int Score = 0;
            public int Level = 0;
            public string Name = "";
            public DateTime TimeStamp = new DateTime();
        }

        [Serializable]
        public class TimeLeaderBoard
        {
            public List<BestTime> loadedBestTime = new List<BestTime>();
        }


        [Serializable]
        public class TimeLeaderBoardCoOp
        {
            public List<BestTimeCoOp> loadedBestTimeCoOp = new List<BestTimeCoOp>();
        }

        /// <summary>
        /// Root object written to the XML file. The six-slot Difficulty array starts with null
        /// entries, so CheckIfFileExist or MakeNotNull must fill it before any board is read.
        /// </summary>
        [Serializable]
        public class FinalScores
        {
            public TimeLeaderBoard[] Difficulty = new TimeLeaderBoard[6];
            public List<HighestScore> loadedHighestScores = new List<HighestScore>();
            public List<HighestScore> loadedArcadeHighestScore = new List<HighestScore>();
        }
        public FinalScores finalScores = new FinalScores();

        /// <summary>
        /// The TimeSpan constructor carries parts that exceed their unit into larger units. The
        /// 9999 defaults therefore become 9999 days plus 9999 hours, minutes and seconds, about
        /// 10,422 days in total.
        /// </summary>
        public TimeSpan convertToTimeSpan(TimeSpan2 t)
        {
            TimeSpan ts = new TimeSpan(t.Days, t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
            return ts;
        }

        /// <summary>
        /// Copies the component properties, not the totals. For example, 90 seconds gives Minutes 1
        /// and Seconds 30, with Days, Hours and Milliseconds 0, and convertToTimeSpan turns that
        /// back into the same span.
        /// </summary>
        public TimeSpan2 convertToTimeSpan2(TimeSpan t)
        {
            TimeSpan2 ts2 = new TimeSpan2();
            ts2.Days = t.Days;
            ts2.Hours = t.Hours;
            ts2.Minutes = t.Minutes;
            ts2.Seconds = t.Seconds;
            ts2.Milliseconds = t.Milliseconds;
            return ts2;
        }

        public void WriteScore()
        {
            // Without a connected device nothing is written and no error is raised.
            if (storageDevice != null && storageDevice.IsConnected)
            {
                using (StorageContainer container = storageDevice.OpenContainer(GameOptions.FolderID))
                {
                    highscoresPath = Path.Combine(container.Path, "Highscores.xml");
                    // The old file is removed and a new one created, so the saved file holds
                    // exactly the current FinalScores.
                    if (File.Exists(highscoresPath))
                    {
                        File.Delete(highscoresPath);
                    }
                    using (FileStream stream = File.Create(highscoresPath))
                    {
                        XmlSerializer XMLStore = new XmlSerializer(typeof(FinalScores));
                        XMLStore.Serialize(stream, finalScores);
                        stream.Close();
                    }
                    container.Dispose();
                }
            }
        }

        /// <summary>
        /// Any exception yields false, including a missing device or XML that does not match
        /// FinalScores; ConnectedToDevice treats false as a reason to rebuild the file. If the file
        /// is absent, the method still returns true and leaves finalScores unchanged.
        /// </summary>
        public Boolean LoadScores()
        {
            try
            {
                using (StorageContainer container = storageDevice.OpenContainer(GameOptions.FolderID))
                {
                    highscoresPath = Path.Combine(container.Path, "Highscores.xml");
                    if (File.Exists(highscoresPath))
                    {
                        using (FileStream stream = File.Open(highscoresPath, FileMode.Open))
                        {
                            XmlSerializer XMLStore = new XmlSerializer(typeof(FinalScores));
                            // Replaces the whole in-memory object, so every board and list now
                            // comes from the file.
                            finalScores = (FinalScores)XMLStore.Deserialize(stream);
                            XMLStore = null;
                            stream.Close();
                        }
                    }
                    container.Dispose();
                    return true;
                }
            }
            catch
            {

                return false;
            }

        }

        public void ConnectToStorageDevice()
        {
            // Placeholders are filled in first, so screens have data while the asynchronous
            // selector is open or if no device is chosen.
            MakeNotNull();
            try
            {
                // The selector is shown only when no device has been chosen and no other Guide
                // dialog is open. ConnectedToDevice runs when the selector closes.
                if (storageDevice == null && !Guide.IsVisible)
                {
                    Guide.BeginShowStorageDeviceSelector(ConnectedToDevice, null);
                }
            }
            catch { }
        }

        public Boolean CheckStorageDeviceConnected()
        {
            if (storageDevice != null && storageDevice.IsConnected == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the six boards and the score lists, then, only if no save file exists, fills
        /// every list with ten placeholders and writes them so the load that follows finds a file.
        /// </summary>
        public void CheckIfFileExist()
        {
            // Starts from empty boards whatever was loaded before; the LoadScores call that
            // follows supplies the real contents.
            finalScores = new FinalScores();
            for (int i = 0; i < 6; i++)
            {
                finalScores.Difficulty[i] = new TimeLeaderBoard();
            }
            using (StorageContainer container = storageDevice.OpenContainer(GameOptions.FolderID))
            {
                highscoresPath = Path.Combine(container.Path, "Highscores.xml");
                if (!File.Exists(highscoresPath))
                {
                    // Adds ten placeholder rows to each list. Each BestTime instance is shared by
                    // all six boards in memory until the file has been written and read back.
                    for (int i = 0; i < 10; i++)
                    {
                        
                        BestTime tmpTime = new BestTime();
                        BestTimeCoOp tmpTimeCoOp = new BestTimeCoOp();
                        HighestScore tmpScore = new HighestScore();
                        HighestScore tmpArScore = new HighestScore();

                        for (int j = 0; j < 6; j++)
                        {
                            finalScores.Difficulty[j].loadedBestTime.Add(tmpTime);
                        }
                        finalScores.loadedHighestScores.Add(tmpScore);
                        finalScores.loadedArcadeHighestScore.Add(tmpArScore);
                    }
                    container.Dispose();
                    WriteScore();
                }
                container.Dispose();
            }
        }

        /// <summary>
        /// Recreates the six boards but appends to the two score lists without clearing them. Each
        /// call therefore adds ten more placeholder scores to whatever those lists already hold.
        /// </summary>
        public void MakeNotNull()
        {
            for (int i = 0; i < 6; i++)
            {
                finalScores.Difficulty[i] = new TimeLeaderBoard();
            }
            for (int i = 0; i < 10; i++)
            {

                BestTime tmpTime = new BestTime();
                BestTimeCoOp tmpTimeCoOp = new BestTimeCoOp();
                HighestScore tmpScore = new HighestScore();
                HighestScore tmpArScore = new HighestScore();

                for (int j = 0; j < 6; j++)
                {
                    finalScores.Difficulty[j].loadedBestTime.Add(tmpTime);

                }
                finalScores.loadedHighestScores.Add(tmpScore);
                finalScores.loadedArcadeHighestScore.Add(tmpArScore);
            }
        }

        /// <summary>
        /// Deletes only the file and leaves finalScores in memory unchanged. Callers run
        /// CheckIfFileExist next to write a fresh file.
        /// </summary>
        public void ResetHighScores()
        {
            using (StorageContainer container = storageDevice.OpenContainer(GameOptions.FolderID))
            {
                highscoresPath = Path.Combine(container.Path, "Highscores.xml");
                if (File.Exists(highscoresPath))
                {
                    File.Delete(highscoresPath);
                }
                container.Dispose();
            }
        }

        /// <summary>
        /// Runs when the storage device selector closes and decides whether saved data is usable.
        /// If no device comes back or anything throws, it falls back to placeholder data.
        /// </summary>
        private void ConnectedToDevice(IAsyncResult result)
        {
            try
            {
                // Both flags start in the no-device state and change only once a device is
                // returned, so every early exit leaves them in that state.
                GameManager.isNotSelectingDevice = true;
                GameManager.isStorageDeviceConnected = false;
                if (result != null && result.IsCompleted)
                {

                    storageDevice = Guide.EndShowStorageDeviceSelector(result);
                    if (storageDevice != null)
                    {
                        try
                        {
                            GameManager.isNotSelectingDevice = false;
                            GameManager.isStorageDeviceConnected = true;

                            // The order matters. The file is first created with placeholders if
                            // absent and then loaded; if that load fails, the file is deleted so
                            // that the second CheckIfFileExist writes a fresh one for the second
                            // load to read.
                            GameManager.highScores.CheckIfFileExist();
                            if (GameManager.highScores.LoadScores() == false)
                            {
                                GameManager.highScores.ResetHighScores();
                                GameManager.highScores.CheckIfFileExist();
                                GameManager.highScores.LoadScores();
                            }

                            // Game options go through the same create, load, delete and reload
                            // sequence.
                            GameOptions.CheckIfFileExist();
                            if (GameOptions.LoadOptions() == false)
                            {
                                GameOptions.ResetGameOptions();
                                GameOptions.CheckIfFileExist();
                                GameOptions.LoadOptions();
                            }
                        }
                        catch
                        {
                            // Any failure while creating or loading returns to the no-device state
                            // with placeholder scores.
                            GameManager.isNotSelectingDevice = true;
                            GameManager.isStorageDeviceConnected = false;
                            MakeNotNull();
                        }
                        // Applies whatever volumes the options now hold, whether they were loaded
                        // from the file or not.
                        GameManager.audioManager.SetVolume();
                    }
                    else
                    {
                        GameManager.isNotSelectingDevice = true;
                        GameManager.isStorageDeviceConnected = false;
                        MakeNotNull();                        
                    }
                }
            }
            catch
            {
                GameManager.isNotSelectingDevice = true;
                GameManager.isStorageDeviceConnected = false;
                MakeNotNull();          
            }
        }
    }
}
