/// <summary>
/// One wave's power, reported to analytics when the player dies in it.
/// </summary>
public class WavePowerInfoFirebase
{
    public string Name;
    public int Power;
    public int deathBulletNumber;
}
