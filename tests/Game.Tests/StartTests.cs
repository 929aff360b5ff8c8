/*
 * Checks on start-up: the scene Boot lands in, the saved new-day target, loading a saved object
 * without its sheet, a new day reaching daily quests, and the launch services. Restart followed by
 * Boot runs a second start on the same save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunLandsInIntroduceWithTablesFilledThenMenu()
    {
        // A first boot lands in Introduce and saves the first-open time, and a second boot on that
        // save lands in Menu.
        Assert.Equal("Introduce", Boot());
        Assert.True(SaveLoadHandler.Exist("TimeFirstOpenGame"));
        Assert.Equal(6, EnergyWrapper.GetEnergyToPlay(0, DifficultKind.Medium));
        Assert.NotNull(Clock.Instance);

        Restart();
        Assert.Equal("Menu", Boot());
    }

    [Fact]
    public void SaveRoundTripKeepsProtectedSettersWithoutRunningTheConstructor()
    {
        Boot();
        var device = new DeviceInfo((int)DeviceKind.Shield);
        device.AddModule(7);
        device.Upgrade();
        // The device sheet is cleared before loading, so the module count, subrank and id can only
        // come from the save.
        DeviceInfoInitSheet.GetDictionary().Clear();

        DeviceInfo loaded = SaveLoadHandler.Load<DeviceInfo>(DeviceKind.Shield.ToString());

        Assert.Equal(7, loaded.moduleNumber);
        Assert.Equal(1, loaded.GetSubrank());
        Assert.Equal(DeviceKind.Shield, loaded.id);
    }

    [Fact]
    public void ClockStartsANewDayOnlyOnceTheSavedTargetHasPassed()
    {
        var newDays = new List<DateTime>();
        Clock.OnStartNewDay = d => newDays.Add(d);
        // A target a day ahead raises no new day.
        SaveLoadHandler.Save("TheNextDay", DateTime1945.Now.AddDays(1));
        Boot();
        Assert.Empty(newDays);

        Restart();
        SaveLoadHandler.Save("TheNextDay", DateTime1945.Now.AddMinutes(-1));
        Boot();
        // A target one minute past raises exactly one new day, dated tomorrow's midnight, and that
        // date is saved as the next target.
        Assert.Single(newDays);
        Assert.Equal(DateTime1945.Now.Date.AddDays(1), newDays[0]);
        Assert.Equal(newDays[0], SaveLoadHandler.Load<DateTime>("TheNextDay"));
    }

    [Fact]
    public void ANewDayAtTheStartReachesTheDailyQuests()
    {
        Boot();
        var round = QuestHandlerRework.Instance.QuestRework;
        int quests = round.listQuest.Count;
        // lastUpdateNewQuest is set to yesterday through reflection. With the new-day target
        // already past, the next boot adds one quest.
        typeof(QuestRework).GetProperty("lastUpdateNewQuest").SetValue(round, DateTime1945.Now.AddDays(-1));
        QuestHandlerRework.Instance.Save();
        SaveLoadHandler.Save("TheNextDay", DateTime1945.Now.AddMinutes(-1));

        Restart();
        Boot();
        Assert.Equal(quests + 1, QuestHandlerRework.Instance.QuestRework.listQuest.Count);
    }

    [Fact]
    public void TheStartCreatesTheLaunchServicesAndLogsTheRemoteConfigFetch()
    {
        TextWriter console = Console.Out;
        var text = new StringWriter();
        // Output goes to a synchronized writer and is read under a lock on it, waiting up to five
        // seconds for the fetch failure line. The earlier Console.Out is restored in finally.
        TextWriter log = TextWriter.Synchronized(text);
        Console.SetOut(log);
        try
        {
            Boot();
            SpinWait.SpinUntil(() => { lock (log) return text.ToString().Contains("Fetch failed"); }, 5000);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Analytics event EventStartGame", text.ToString());
        Assert.Contains("Fetching data...", text.ToString());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<FireBaseRemote>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<EasyMobileInit>());
        Assert.True(EasyMobile.RuntimeManager.IsInitialized());
    }
}
