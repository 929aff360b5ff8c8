using MoreMountains.Tools;

/// <summary>
/// The player's settings: control scheme, music and sound volume (0..10), control sensitivity and
/// vibration. Each change is saved at once under its own key; a fresh save starts with full
/// volume, the first control scheme and vibration on.
/// </summary>
public class SettingHandler : Singleton<SettingHandler>
{
    /// <summary>
    /// The index of the control scheme shown on the settings screen; the scripts do not name the
    /// schemes.
    /// </summary>
    public enum ControlType
    {
        Scheme0,
        Scheme1
    }

    public ControlType controlType;
    public int music;
    public int sound;
    public int sensitive;
    private bool isVibration;

    public bool IsVibration
    {
        get { return isVibration; }
    }

    protected override void Awake()
    {
        base.Awake();
        InitData();
    }

    void InitData()
    {
        controlType = SaveLoadHandler.Exist("SettingControlType") ? SaveLoadHandler.Load<ControlType>("SettingControlType") : ControlType.Scheme0;
        music = SaveLoadHandler.Exist("SettingMusic") ? SaveLoadHandler.Load<int>("SettingMusic") : 10;
        sound = SaveLoadHandler.Exist("SettingSound") ? SaveLoadHandler.Load<int>("SettingSound") : 10;
        sensitive = SaveLoadHandler.Exist("SettingSensitive") ? SaveLoadHandler.Load<int>("SettingSensitive") : 5;
        isVibration = SaveLoadHandler.Exist("SettingVibration") ? SaveLoadHandler.Load<bool>("SettingVibration") : true;
    }

    public void ChangeControlType(int index)
    {
        controlType = (ControlType)index;
        SaveLoadHandler.Save("SettingControlType", controlType);
    }

    public void ChangeMusic(int value)
    {
        music = value;
        SaveLoadHandler.Save("SettingMusic", music);
    }

    public void ChangeSound(int value)
    {
        sound = value;
        SaveLoadHandler.Save("SettingSound", sound);
    }

    public void ChangeSensitive(int value)
    {
        sensitive = value;
        SaveLoadHandler.Save("SettingSensitive", sensitive);
    }

    public void ChangeVibration(bool isOn)
    {
        isVibration = isOn;
        SaveLoadHandler.Save("SettingVibration", isVibration);
    }
}
