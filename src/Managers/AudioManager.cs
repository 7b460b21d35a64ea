/*
 * Wraps an XACT audio engine, wave bank and sound bank, held in public fields that need to be set
 * before any method here is used. One-shot effects go through PlaySound, using the cue names kept
 * in the string fields. Background music is held as a single Cue: PlayMusic replaces it, StopMusic
 * halts it, and isStopped steps through numbered music cues using currentMusic. SetVolume pushes
 * the effect and music levels chosen in GameOptions into the engine's two categories.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using Sudoku.Helpers;


namespace Sudoku.Managers
{
    /// <summary>
    /// Class for sound contorl

    /// </summary>
    public class AudioManager
    {
        public SoundBank soundBank; // Variable to hold the sound file
        public WaveBank waveBank;
        public AudioEngine audioEngine;
        public AudioCategory audioCategory;
        public Cue musicCue;

        public  void PlaySound(string CueName)
        {
            this.soundBank.PlayCue(CueName);   
        }
        public void SetVolume()
        {
            // Each option is an index into GameOptions.SoundLevels, not a volume itself. The
            // shared audioCategory field is reused, so after this call it holds the Music
            // category.
            this.audioCategory = this.audioEngine.GetCategory("Effects");
            this.audioCategory.SetVolume(GameOptions.SoundLevels[GameOptions.gameOptions.effectVolume]);


            //Now do our music volume
            this.audioCategory = this.audioEngine.GetCategory("Music");
            this.audioCategory.SetVolume(GameOptions.SoundLevels[GameOptions.gameOptions.musicVolume]);
        }

        /// <summary>
        /// Gets an individual cue from our global sound engine
        /// </summary>
        /// <param name="cueName">A string that represents the cur name to get</param>
        /// <returns></returns>
        public Cue GetCue(string cueName)
        { 
            // Without a sound bank the caller gets null, and PlayMusic then starts nothing.
            if( this.soundBank == null )
                return null;

            return this.soundBank.GetCue(cueName);
        }



        public void PlayMusic(string musicCueName)
        {
            if (this.soundBank == null)
                return;

            // Stopping as authored lets the old cue play out whatever release the audio project
            // gives it before the new cue is fetched.
            if (this.musicCue != null)
                this.musicCue.Stop(AudioStopOptions.AsAuthored);


            this.musicCue = this.GetCue(musicCueName);

            if (this.musicCue != null)
                this.musicCue.Play();
        }
        /// <summary>
        /// True whenever a music cue has been fetched, whether or not it is still sounding.
        /// </summary>
        public bool isPlaying()
        {
            if (this.musicCue != null)
                return true;
            else
                return false;
        }
        public void isStopped()
        {
            if (this.musicCue.IsStopped)
            {
                // Advances through cues named music_2 to music_4; for example, with currentMusic
                // at 1 a stopped cue leads to music_2. At 4 the counter goes back to 1 and no cue
                // starts in this call.
                if (currentMusic < 4)
                {
                    currentMusic++;
                    this.musicCue = GetCue("music_" + currentMusic.ToString());
                    this.musicCue.Play();
                }
                else
                    currentMusic = 1;
            }

        }

        public void StopMusic()
        {
            if (this.soundBank == null)
                return;

            if (this.musicCue != null)
                this.musicCue.Stop(AudioStopOptions.AsAuthored);
        }

        #region Sound names
        /// <summary>
        /// Cue names in the sound bank, passed to PlaySound by callers.
        /// </summary>
        public string menuMove = "menu_move";
        public string menuSelect = "menu_select_2";
        public string menuWrong = "menu_wrong"; 
        public string subMenuMove = "submenu_move";
        public string pause = "pause";
        public string rejected = "rejected";
        public string pencilsnap = "pencilsnap";
        public string bugwalk = "bugwalk";
        public string scroll_opening = "scroll_opening";
        public string scroll_closing = "scroll_closing";
        #endregion

        public int currentMusic = 1;

    }
}
