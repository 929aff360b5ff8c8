namespace SkyGameKit
{
    /// <summary>
    /// Gives the level's scrolling speed.
    /// </summary>
    public interface ICanGetSpeed
    {
        float GetSpeed();
    }
}
