using System;

/// <summary>
/// One gem pack a day is sold off: index 1..5 of ShopGemSheet, whose sale products are
/// package_gem_2..6_sale_off.
/// </summary>
public class ShopGemSaleOffMechanim
{
    /// <summary>
    /// Returns today's sale, creating the saved one or rolling a new one when its date is not
    /// today.
    /// </summary>
    public static GemSaleOffInfo GetCurrentGemSaleOff()
    {
        GemSaleOffInfo result = null;
        int startIndex = 1;
        int endIndex = 5;
        if (!SaveLoadHandler.Exist("CurrentGemSaleOff"))
        {
            result = new GemSaleOffInfo(DateTime1945.Now, startIndex);
            SaveLoadHandler.Save<GemSaleOffInfo>("CurrentGemSaleOff", result);
        }
        else
        {
            result = SaveLoadHandler.Load<GemSaleOffInfo>("CurrentGemSaleOff");
            if (result.currentDate.Date != DateTime1945.Now.Date)
            {
                // As with the supply pack: 80% chance to move up a pack after a day it was bought,
                // otherwise down one, kept within startIndex..endIndex.
                int random = UnityEngine.Random.Range(1, 101);
                bool goToNext = random > 20;
                int newIndex = (result.boughtOnCurrentDate && goToNext) ? result.currentIndexOfGem + 1 : result.currentIndexOfGem - 1;
                if (newIndex < startIndex)
                {
                    newIndex = startIndex;
                }
                if (newIndex > endIndex)
                {
                    newIndex = endIndex;
                }
                result = new GemSaleOffInfo(DateTime1945.Now, newIndex);
                SaveLoadHandler.Save<GemSaleOffInfo>("CurrentGemSaleOff", result);
            }
        }
        return result;
    }

    public static void BoughtGemSaleOff()
    {
        GemSaleOffInfo result = GetCurrentGemSaleOff();
        if (!result.boughtOnCurrentDate)
        {
            result.boughtOnCurrentDate = true;
            SaveLoadHandler.Save<GemSaleOffInfo>("CurrentGemSaleOff", result);
        }
    }

    public class GemSaleOffInfo
    {
        public DateTime currentDate;
        public bool boughtOnCurrentDate;
        public int currentIndexOfGem;

        public GemSaleOffInfo(DateTime date, int index, bool bought = false)
        {
            this.currentDate = date;
            this.currentIndexOfGem = index;
            this.boughtOnCurrentDate = bought;
        }
    }
}
