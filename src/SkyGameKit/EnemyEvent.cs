namespace SkyGameKit
{
    /// <summary>
    /// An enemy event without a value; null while nothing is hooked to it.
    /// </summary>
    public delegate void EnemyEvent();
}
