/*
 * Switches the social screen between its comrades and shop tabs. Start caches both tab objects and
 * opens tab 0. OpenTabUISocial activates only the tab at the given index, and an index outside 0
 * to 1 hides both.
 */
using UnityEngine;

public class UISocialManager : MonoBehaviour
{
    public UISocialComrades uiSocialComrades;
    public UISocialShop uISocialShop;

    private GameObject[] cacheUISocial = new GameObject[2];
    
    // Start is called before the first frame update
    void Start()
    {
        cacheUISocial[0] = uiSocialComrades.gameObject;
        cacheUISocial[1] = uISocialShop.gameObject;
        
        OpenTabUISocial(0);
    }
    
    public void OpenTabUISocial(int index)
    {
        for (int i = 0; i < cacheUISocial.Length; i++)
        {
            cacheUISocial[i].SetActive(i == index);
        }
    }
}
