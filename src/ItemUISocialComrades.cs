/*
 * Row in the looping comrades list; for now it only labels itself "Player" followed by its bound
 * data index.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ItemUISocialComrades : ScrollLoopItem
{
    public Image avatar;
    public TextMeshProUGUI txtName;
    public Image iconRank;
    public TextMeshProUGUI txtTime;
    public TextMeshProUGUI txtNumberInvite;
    public Button btnDelete;

    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);
        
        txtName.SetText("Player {0}", mItemDataIndex);
    }
}
