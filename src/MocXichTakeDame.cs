/*
 * Enemy damage source that sets its power once in Awake from the enemy table, using its owner's
 * chapter ID, the current chapter plus one, and the current difficulty.
 */
using DarkTonic.MasterAudio;
using MoreMountains.Tools;
using UnityEngine;

public class MocXichTakeDame : BulletCore
{
    public EnemyBehavior enemyBehavior;
    protected override void Awake()
    {
        this.power = EnemyInfoWrapper.GetEnemyDamage(enemyBehavior.powerEnemyEditor.IDEnemyChapter,
            CampainLevelManager.Instance.CurrentChapter + 1, 0,
            CampainLevelManager.Instance.CurrentDifficult);
    }
}
