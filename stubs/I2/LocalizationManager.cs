// Stand-in for I2 Localization's LocalizationManager. No language source ships with the scripts,
// so there is one language, English, and a term reads as itself. The current language (account data
// carries it) is kept under the key that the SetLanguage stand-in writes; only a language of the
// source (English) is taken.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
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

        public static string CurrentLanguage
        {
            get { return PlayerPrefs.GetString("I2 Language", "English"); }
            set
            {
                if (GetAllLanguages().Contains(value))
                {
                    PlayerPrefs.SetString("I2 Language", value);
                    OnLocalizeEvent?.Invoke();
                }
            }
        }
    }
}
