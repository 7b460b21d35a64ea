// Stand-in for the XNA Framework 3.1 audio device: the engine and banks open no file, cues play
// silently until stopped, and categories keep the volume set on them.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { AsAuthored }

    public class AudioCategory
    {
        float volume = 1;

        public void SetVolume(float volume) { this.volume = volume; }
    }

    public class AudioEngine
    {
        readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();

        public AudioEngine(string settingsFile) { }

        public AudioCategory GetCategory(string name)
        {
            AudioCategory category;
            if (!categories.TryGetValue(name, out category))
                categories[name] = category = new AudioCategory();
            return category;
        }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class Cue
    {
        public bool IsStopped { get; private set; }

        public void Play() { IsStopped = false; }
        public void Stop(AudioStopOptions options) { IsStopped = true; }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public Cue GetCue(string name) { return new Cue(); }
        public void PlayCue(string name) { GetCue(name).Play(); }
    }
}
