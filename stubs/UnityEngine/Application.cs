// Stand-in for UnityEngine.Application: persistentDataPath, the platform and version, OpenURL and
// Quit (to the log), LoadLevel (through the scene stand-in), the device language and the
// advertising-id request. The device language is English, the one language I2 knows here.
// This machine has no advertising id: the request is answered, as on a platform without one,
// with an empty id, tracking off and an error message.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor,
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        English,
        Unknown
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        // Read by the settings screen when I2 has no saved language.
        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        /// <summary>
        /// Calls the delegate at once with an empty id, trackingEnabled false and an error; returns
        /// true because the delegate has been called.
        /// </summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            delegateMethod?.Invoke(string.Empty, false, "Advertising identifier is not available on this platform");
            return true;
        }

        // There is no player to close: the request goes to the log.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }

        // The old name of SceneManager.LoadScene by build index.
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }
}
