namespace SkyGameKit
{
    /// <summary>
    /// What ended an enemy: the player's fire, or leaving the play area through a dead zone.
    /// </summary>
    public enum EnemyKilledBy
    {
        Player,
        DeadZone
    }
}
