/// <summary>
/// Holds one of the four loadout slots: its index, its lock state, and the aircraft, wingman and
/// device kinds it holds. Each kind is kept as an int where any negative value means empty, and is
/// exposed through a nullable kind property. Gem price and required rank are read from
/// SlotInfoSheet by id on each access. Equip, Remove and UnlockSlot save the whole object under
/// "SlotInfo_" plus id, while SetSlotState and the Set...InInt setters change memory only. Remove
/// with null clears unconditionally; with a kind, it clears only when that kind is held.
/// </summary>
public class SlotInfo
{
    public SlotInfo(int id)
    {
        this.id = id;
        // Slot 0 starts unlocked and holds BoeingP26Peashooter, while every other slot starts locked
        // and empty.
        if (id == 0)
        {
            this.isUnlocked = true;
            _aircraftHoldingByInt = (int) AircraftKind.BoeingP26Peashooter;
        }
    }

    public int id { get; private set; }

    public bool isUnlocked { get; private set; }

    private int _aircraftHoldingByInt = -1;
    private int _wingmanHoldingByInt = -1;
    private int _deviceHoldingByInt = -1;

    public int GemToBuy
    {
        get { return SlotInfoSheet.Get(id).gemToUnlock; }
    }

    public int RankToUnlock
    {
        get { return SlotInfoSheet.Get(id).userRankToUnlock; }
    }

    public AircraftKind? aircraftHolding {
        get
        {
            if (_aircraftHoldingByInt < 0)
                return null;
            return (AircraftKind) _aircraftHoldingByInt;
        }
    }

    public WingmanKind? wingmanHolding {
        get
        {
            if (_wingmanHoldingByInt < 0)
                return null;
            return (WingmanKind) _wingmanHoldingByInt;
        }
    }

    public DeviceKind? deviceHolding {
        get
        {
            if (_deviceHoldingByInt < 0)
                return null;
            return (DeviceKind) _deviceHoldingByInt;
        }
    }

    public void EquipAircraft(AircraftKind? kind)
    {
        if (kind == null)
        {
            _aircraftHoldingByInt = -1;
        }
        else
        {
            _aircraftHoldingByInt = (int) kind;
        }

        Save();
    }

    public void EquipWingman(WingmanKind? kind)
    {
        if (kind == null)
        {
            _wingmanHoldingByInt = -1;
        }
        else
        {
            _wingmanHoldingByInt = (int) kind;
        }

        Save();
    }

    public void EquipDevice(DeviceKind? kind)
    {
        if (kind == null)
        {
            _deviceHoldingByInt = -1;
        }
        else
        {
            _deviceHoldingByInt = (int) kind;
        }

        Save();
    }

    public bool CheckUsingAircraftKind(AircraftKind? kind)
    {
        return aircraftHolding == kind;
    }

    public bool CheckUsingWingmanKind(WingmanKind? kind)
    {
        return wingmanHolding == kind;
    }

    public bool CheckUsingDeviceKind(DeviceKind? kind)
    {
        return deviceHolding == kind;
    }

    public void RemoveAircraft(AircraftKind? kind = null)
    {
        if (kind == null || aircraftHolding == kind)
        {
            _aircraftHoldingByInt = -1;

            Save();
        }
    }

    public void RemoveWingman(WingmanKind? kind = null)
    {
        if (kind == null || wingmanHolding == kind)
        {
            _wingmanHoldingByInt = -1;

            Save();
        }
    }

    public void RemoveDevice(DeviceKind? kind = null)
    {
        if (kind == null || deviceHolding == kind)
        {
            _deviceHoldingByInt = -1;

            Save();
        }
    }

    public void SetSlotState(bool isUnlock)
    {
        isUnlocked = isUnlock;
    }

    public void SetAircraftHoldingInInt(int aircraftHolding)
    {
        this._aircraftHoldingByInt = aircraftHolding;
    }

    public void SetWingmanHoldingInInt(int wingmanHolding)
    {
        this._wingmanHoldingByInt = wingmanHolding;
    }

    public void SetDeviceHoldingInInt(int deviceHolding)
    {
        this._deviceHoldingByInt = deviceHolding;
    }

    public void UnlockSlot()
    {
        isUnlocked = true;

        Save();
    }

	public void Save()
    {
        string idString = string.Format("SlotInfo_{0}", id);
        SaveLoadHandler.Save(idString, this);
    }
}
