// Stand-in for I2 Localization's current language (account data carries it). It is kept under the
// key that the SetLanguage stand-in writes; only a language of the source (English) is taken.
using UnityEngine;

namespace I2.Loc
{
    public static partial class LocalizationManager
    {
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
