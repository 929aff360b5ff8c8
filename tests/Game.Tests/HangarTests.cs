using System.Collections.Generic;
using Xunit;

public class HangarTests : GameTest
{
    [Fact]
    public void WalletChargesOnlyWhatItHoldsAndKeepsItAcrossRuns()
    {
        Boot();
        var changes = new List<int>();
        GameUnitWrapper.OnMoneyChanged = changes.Add;
        GameUnitWrapper.Instance.AddMoney(100);

        Assert.False(GameUnitWrapper.Instance.MinusMoney(150));
        Assert.Equal(100, GameUnitWrapper.Instance.Money);
        Assert.True(GameUnitWrapper.Instance.MinusMoney(40));
        Assert.False(GameUnitWrapper.Instance.MinusModuleGoldenDevice(1));
        Assert.Equal(new[] { 100, 60 }, changes);

        Restart();
        Boot();
        Assert.Equal(60, GameUnitWrapper.Instance.Money);
    }

    [Fact]
    public void DeviceLevelsRollOverEveryFourSubranksAndUnlockByPilotRank()
    {
        Boot();
        var device = new DeviceInfo((int)DeviceKind.Freeze);
        for (int i = 0; i < 4; i++) device.Upgrade();
        Assert.Equal(2, device.GetRank());
        Assert.Equal(0, device.GetSubrank());
        Assert.Equal(4, device.GetLevel());

        int rankToUnlock = device.GetUserRankToUnlock();
        device.CheckUnlock(rankToUnlock - 1);
        Assert.Equal(EquipmentState.Locking, device.state);
        device.CheckUnlock(rankToUnlock);
        Assert.Equal(EquipmentState.Unlocked, device.state);
        device.Buy();
        device.CheckUnlock(rankToUnlock);
        Assert.Equal(EquipmentState.Bought, device.state);
    }
}
