// Stand-in for MasterAudio's PersistentAudioSettings: the music and mixer volumes the settings
// screen sets. No sound plays; the values are kept.
namespace DarkTonic.MasterAudio
{
    public static class PersistentAudioSettings
    {
        public static float? MusicVolume { get; set; }
        public static float? MixerVolume { get; set; }
    }
}
