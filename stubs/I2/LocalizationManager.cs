// Stand-in for I2 Localization's LocalizationManager. No language source ships with the scripts,
// so there is one language, English, and a term reads as itself.
using System.Collections.Generic;

namespace I2.Loc
{
    public static partial class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        /// <summary>Raised after the current language changes.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        public static List<string> GetAllLanguages()
        {
            return new List<string> { "English" };
        }

        public static string GetTranslation(string Term)
        {
            return Term;
        }

        public static string GetTermTranslation(string Term)
        {
            return Term;
        }
    }
}
