/*
 * Reads a level's rank offer from UserRankOfferRewardSheet: the chest kinds, the chest counts, and
 * the original and sale gem prices. ShopRankOfferInfo holds which ranks were bought, which rank is
 * on sale, and when it was last offered.
 */
using System.Collections.Generic;
using System;

public class UserRankOfferWrapper
{

    public static ChestKind[] GetKindOfChest(int level)
    {
        int amountKind = UserRankOfferRewardSheet.Get(level).kindOfChest.Length;
        ChestKind[] arrayKindChest = new ChestKind[amountKind];

        for (int i = 0; i < amountKind; i++)
        {
            // Enum.Parse throws ArgumentException for a chest name that matches no ChestKind
            // member.
            arrayKindChest[i] = (ChestKind)Enum.Parse(typeof(ChestKind), UserRankOfferRewardSheet.Get(level).kindOfChest[i]);
        }
        return arrayKindChest;
    }

    public static int[] GetNumberOfChest(int level)
    {
        int amountKind = UserRankOfferRewardSheet.Get(level).numberOfChest.Length;
        int[] arrayKindChest = new int[amountKind];

        for (int i = 0; i < amountKind; i++)
        {
            // Copies the counts into a new array, so changes the caller makes do not touch the
            // sheet row.
            arrayKindChest[i] = UserRankOfferRewardSheet.Get(level).numberOfChest[i];
        }
        return arrayKindChest;
    }

    public static int GetGemOriginal(int level)
    {
        return UserRankOfferRewardSheet.Get(level).gemOriginal;
    }

    public static int GetGemSaleOff(int level)
    {
        return UserRankOfferRewardSheet.Get(level).gemSaleOff;
    }


}


public class ShopRankOfferInfo
{
    public List<int> listRankBought;
    public int currentRankSellInShop;
    public DateTime lastSellDate;

    public ShopRankOfferInfo()
    {
        listRankBought = new List<int>();
        // .Date keeps only the day, with the time set to midnight.
        lastSellDate = DateTime1945.Now.Date;
    }
}
