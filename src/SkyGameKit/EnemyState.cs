namespace SkyGameKit
{
    /// <summary>
    /// Where an enemy is in its life: Pooled before its turn spawns it (0, so a new enemy starts
    /// here), Started while it flies, Killed once it has died.
    /// </summary>
    public enum EnemyState
    {
        Pooled = 0,
        Started,
        Killed
    }
}
