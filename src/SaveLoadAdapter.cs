/// <summary>
/// Save calls kept under their own names, each writing the key its loader reads.
/// </summary>
public static class SaveLoadAdapter
{
    /// <summary>
    /// The combat event energy balance, under "NumberOfBowlGot", the key CombatEventManager.InitData
    /// loads.
    /// </summary>
    public static void SaveNumberOfEventEnergy(int numberOfEventEnergy)
    {
        SaveLoadHandler.Save("NumberOfBowlGot", numberOfEventEnergy);
    }
}
