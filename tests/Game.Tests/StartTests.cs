using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunLandsInIntroduceWithTablesFilledThenMenu()
    {
        Assert.Equal("Introduce", Boot());
        Assert.True(SaveLoadHandler.Exist("TimeFirstOpenGame"));
        Assert.Equal(6, EnergyWrapper.GetEnergyToPlay(0, DifficultKind.Medium));
        Assert.NotNull(Clock.Instance);

        Restart();
        Assert.Equal("Menu", Boot());
    }

    [Fact]
    public void SaveRoundTripCreatesModelWithoutRunningItsConstructor()
    {
        ShopSupplyOfferInitInfoSheet.GetDictionary().Add(OfferKind.SupplyPack_1.ToString(),
            new ShopSupplyOfferInitInfoSheet { gem = 30, gold = 500, chestKind = new[] { ChestKind.SteelChest.ToString() }, amountChest = new[] { 2 }, boostKind = new string[0], amountOfBoost = new int[0] });
        var date = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Local);
        SaveLoadHandler.Save("SupplyOffer", new SupplyOfferImp(date, (int)OfferKind.SupplyPack_1, true));
        ShopSupplyOfferInitInfoSheet.GetDictionary().Clear();

        SupplyOfferImp loaded = SaveLoadHandler.Load<SupplyOfferImp>("SupplyOffer");

        Assert.Equal(date, loaded.currentDate);
        Assert.True(loaded.boughtOnCurrentDate);
        Assert.Equal(30, loaded.gems);
        Assert.Equal(2, loaded.listChest[ChestKind.SteelChest]);
    }

    [Fact]
    public void ClockStartsANewDayOnlyOnceTheSavedTargetHasPassed()
    {
        var newDays = new List<DateTime>();
        Clock.OnStartNewDay = d => newDays.Add(d);
        SaveLoadHandler.Save("TheNextDay", DateTime1945.Now.AddDays(1));
        Boot();
        Assert.Empty(newDays);

        Restart();
        SaveLoadHandler.Save("TheNextDay", DateTime1945.Now.AddMinutes(-1));
        Boot();
        Assert.Single(newDays);
        Assert.Equal(DateTime1945.Now.Date.AddDays(1), newDays[0]);
        Assert.Equal(newDays[0], SaveLoadHandler.Load<DateTime>("TheNextDay"));
    }
}
