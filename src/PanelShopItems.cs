/*
 * Serializable groups of UI references set in the Inspector. ItemShopModule is the group PanelShop
 * fills for each gold-priced module: icon, amount label, buy button and price label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


[System.Serializable]
public class ItemShopModule
{
    public Image imgIconItem;
    public TextMeshProUGUI txtAmount;
    public Button btnBuyItem;
    public TextMeshProUGUI txtPrice;
}
[System.Serializable]
public class ItemShopContainer
{
    public Button btnOpenItem;
    public Image iconItem;
    public TextMeshProUGUI txtAmountItem;
    public Image iconModule;
}

[System.Serializable]
public class ItemSmallChangeShopContainer
{
    public Image iconItem;
    public Slider sliderRank;
    public TextMeshProUGUI txtAmountItem;
}
