/*
 * Keeps a row of tab buttons in a one-selected state. Start wires each button to call OpenNavTab
 * with its own index, and that call turns the chosen tab's active image and active text color on
 * and switches every other tab to its inactive image and color.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GroupNavTabSelect : MonoBehaviour
{
    public bool isOpenFirst;
    public int openFirstIndex;
    public Color colorTextActive;
    public Color colorTextDeactive;

    public Button[] btnOpenNavTab;
    public GameObject[] imgTabActive;
    public GameObject[] imgTabDeactive;
    public TextMeshProUGUI[] textTab;
    /// <summary>
    /// Starts at -1 so the first OpenNavTab call always repaints, whatever index it gets.
    /// </summary>
    int tempIndex = -1;
    void Start()
    {
        if (isOpenFirst)
            OpenNavTab(openFirstIndex);

        for (int i = 0; i < btnOpenNavTab.Length; i++)
        {
            // Copy of i for the closure; capturing i itself would give every listener the loop's
            // final value.
            int j = i;
            btnOpenNavTab[j].onClick.AddListener(() =>
            {
                OpenNavTab(j);
            });
        }
    }

    public void OpenNavTab(int index)
    {
        // Asking again for the current index does nothing. An index outside the arrays sets every
        // tab to its inactive look. textTab and imgTabDeactive need at least as many entries as
        // imgTabActive.
        if (tempIndex != index)
        {
            tempIndex = index;
            for (int i = 0, lenght = imgTabActive.Length; i < lenght; i++)
            {
                if (index == i)
                {
                    textTab[i].color = colorTextActive;
                    imgTabActive[i].SetActive(true);
                    imgTabDeactive[i].SetActive(false);
                }
                else
                {
                    textTab[i].color = colorTextDeactive;
                    imgTabActive[i].SetActive(false);
                    imgTabDeactive[i].SetActive(true);
                }
            }
        }
    }
}
