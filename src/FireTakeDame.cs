/*
 * Enemy damage source whose power is looked up in Awake from its owner's chapter ID, the current
 * chapter plus one, and the current difficulty. While enabled, a coroutine switches the box
 * collider off and on. With an interval of 0.25, the collider is off for 0.25 s of every 0.5 s,
 * and each time it comes back on it can report new trigger entries.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using MoreMountains.Tools;
using UnityEngine;

public class FireTakeDame : BulletCore
{
    public BoxCollider2D box;
    public EnemyBehavior enemyBehavior;
    public float collisionTriggerInterval = 0.25f;
    protected override void Awake()
    {
        // Needs enemyBehavior and CampainLevelManager.Instance to be ready during Awake; the third
        // argument is always 0.
        this.power = EnemyInfoWrapper.GetEnemyDamage(enemyBehavior.powerEnemyEditor.IDEnemyChapter,
            CampainLevelManager.Instance.CurrentChapter + 1, 0,
            CampainLevelManager.Instance.CurrentDifficult);
    }
    protected override void OnEnable()
    {
        StartCoroutine(HitTrigger());
    }

    protected override void OnDisable()
    {
        StopCoroutine(HitTrigger());
    }
    IEnumerator HitTrigger()
    {
        while (true)
        {
            yield return new WaitForSeconds(collisionTriggerInterval);
            box.enabled = false;
            yield return new WaitForSeconds(collisionTriggerInterval);
            box.enabled = true;

        }
    }
}
