using System;

/// <summary>
/// An enemy's power as the designer set it: its row id in the enemy sheets (IDEnemyChapter, read
/// as "&lt;id&gt;_C&lt;chapter&gt;"), and what a crash into the player does.
/// </summary>
[Serializable]
public class PowerEnemyEditor
{
    public string IDEnemyChapter;
    public CrashingType crashingType;
    public int damageCrashHit;
    public DamageEnemyEditor[] damageEnemyEditors = new DamageEnemyEditor[0];
}
