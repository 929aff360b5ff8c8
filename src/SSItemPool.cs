/*
 * Lazily creates one copy of a content prefab and shows it only while this pool slot is within one
 * step of the current index.
 */
using UnityEngine;

public class SSItemPool : MonoBehaviour
{
    public GameObject content;
    
    public int index;

    private GameObject tempContent;

    public void RecyleItem(int currentIndex)
    {
        if (tempContent == null)
        {
            tempContent = Instantiate(content, transform);
            var indexMinus = currentIndex - 1;
            var indexPlus = currentIndex + 1;
            // Visible when index is within one of currentIndex. For example, with currentIndex 5,
            // only slots 4, 5 and 6 are active.
            if (index < indexMinus || index > indexPlus)
            {
                tempContent.SetActive(false);
            }
            else
            {
                tempContent.SetActive(true);
            }
        }
        else
        {
            var indexMinus = currentIndex - 1;
            var indexPlus = currentIndex + 1;
            if (index < indexMinus || index > indexPlus)
            {
                tempContent.SetActive(false);
            }
            else
            {
                tempContent.SetActive(true);
            }
        }
    }
}
