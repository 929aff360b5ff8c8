// Stand-in for I2 Localization's SetLanguage component (the settings screen's language buttons).
// Applying a language stores it under the key I2 keeps the chosen language in.
using UnityEngine;

namespace I2.Loc
{
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        public void ApplyLanguage()
        {
            if (LocalizationManager.GetAllLanguages().Contains(_Language))
            {
                PlayerPrefs.SetString("I2 Language", _Language);
            }
        }
    }
}
