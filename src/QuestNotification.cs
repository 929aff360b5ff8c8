/*
 * Fills a quest notification by writing a description and a value string into two TextMeshPro
 * labels.
 */
using TMPro;
using UnityEngine;

public class QuestNotification : MonoBehaviour
{
    public TextMeshProUGUI txtDescription;
    public TextMeshProUGUI txtValueNotification;

    public void SetInfo(string txtDescriptionInput, string txtValueInput)
    {
        txtDescription.SetText(txtDescriptionInput);
        txtValueNotification.SetText(txtValueInput);
    }
}
