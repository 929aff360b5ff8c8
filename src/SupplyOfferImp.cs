/*
 * Builds one supply pack from the ShopSupplyOfferInitInfoSheet row named by casting
 * currentIndexOfGem to OfferKind: gems, gold, and chest and booster counts. The constructor fills
 * everything at once, so a later change to the index does not refresh the contents.
 */
using System.Collections.Generic;
using System;

public class SupplyOfferImp 
{
    public DateTime currentDate;
    public bool boughtOnCurrentDate;
    public int currentIndexOfGem;
    public int gems;
    public int gold;
    public Dictionary<ChestKind, int> listChest;
    public Dictionary<BoosterKind, int> listAdvanceTech;

    public SupplyOfferImp(DateTime date, int index, bool bought = false)
    {
        this.currentDate = date;
        this.currentIndexOfGem = index;
        this.boughtOnCurrentDate = bought;
        GetGemAndGold();
        GetListChest();
        GetListAdvanceTech();
    }

    private void GetGemAndGold()
    {
        String currentId = ((OfferKind)currentIndexOfGem).ToString();
        this.gems = ShopSupplyOfferInitInfoSheet.Get(currentId).gem;
        this.gold = ShopSupplyOfferInitInfoSheet.Get(currentId).gold;
    }

    private void GetListChest()
    {
        listChest = new Dictionary<ChestKind, int>();
        String currentId = ((OfferKind)currentIndexOfGem).ToString();
        // The loop length comes from chestKind, so amountChest needs at least as many entries.
        int numberChestKind = ShopSupplyOfferInitInfoSheet.Get(currentId).chestKind.Length;
        for (int i = 0; i < numberChestKind; i++)
        {
            // chestKind and amountChest are read pairwise by index. An unknown kind name makes
            // Enum.Parse throw, and a kind listed twice makes Dictionary.Add throw.
            listChest.Add((ChestKind)Enum.Parse(typeof(ChestKind), ShopSupplyOfferInitInfoSheet.Get(currentId).chestKind[i]),
                ShopSupplyOfferInitInfoSheet.Get(currentId).amountChest[i]);
        }
    }

    private void GetListAdvanceTech()
    {
        listAdvanceTech = new Dictionary<BoosterKind, int>();
        String currentId = ((OfferKind)currentIndexOfGem).ToString();
        int numberBoostKind = ShopSupplyOfferInitInfoSheet.Get(currentId).boostKind.Length;
        for (int i = 0; i < numberBoostKind; i++)
        {
            // Uses the same pairing rule as the chest list, over boostKind and amountOfBoost.
            listAdvanceTech.Add((BoosterKind)Enum.Parse(typeof(BoosterKind), ShopSupplyOfferInitInfoSheet.Get(currentId).boostKind[i]),
                ShopSupplyOfferInitInfoSheet.Get(currentId).amountOfBoost[i]);

        }
    }
}
