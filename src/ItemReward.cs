/*
 * Holds the Inspector-assigned references for one reward entry: its object, icon, module and craft
 * markers, and amount label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemReward : MonoBehaviour
{
    public GameObject itemObject;
    public Image Icon;
    public GameObject iconModule;
    public GameObject iconCraft;
    public TextMeshProUGUI txtAmountItem;
}
