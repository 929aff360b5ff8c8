using System;

/// <summary>
/// One of an enemy's guns whose bullets take the enemy's damage from the sheets (see
/// EnemyShape.Restart).
/// </summary>
[Serializable]
public class DamageEnemyEditor
{
    public UbhShotCtrl ubhShotCtrl;
}
