// Stand-in for Application.systemLanguage, read by the settings screen when I2 has no saved
// language. The stand-in's device language is English, the one language I2 knows here.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Unknown
    }

    public static partial class Application
    {
        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }
    }
}
