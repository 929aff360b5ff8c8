/*
 * Each time the object is enabled, fills a TextMeshPro label with the I2 translation of keyTerm,
 * with every formatStrReplace swapped for stringReplace.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class LocalizeReplace : MonoBehaviour
{
    public TextMeshProUGUI textMeshPro;

    public string keyTerm;
    public string formatStrReplace;
    public string stringReplace;

    private void OnEnable()
    {
        textMeshPro.SetText(LocalizationManager.GetTranslation(keyTerm).Replace(formatStrReplace, stringReplace));
    }
}
