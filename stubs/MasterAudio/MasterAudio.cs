// Stand-in for Master Audio (DarkTonic): no sound is played.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio : UnityEngine.MonoBehaviour
    {
        /// <summary>Plays nothing.</summary>
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
            string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSoundGroupPlay = false)
        {
        }

        /// <summary>Plays nothing.</summary>
        public static void StartPlaylist(string playlistControllerName, string playlistName)
        {
        }
    }
}
