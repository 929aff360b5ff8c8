/*
 * Bullet that cancels an enemy bullet it touches, deactivating both, and otherwise deactivates
 * itself timeDelay seconds after being enabled. Base OnEnable is not called, so only this timer
 * starts on enable.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;

public class BulletBehaviorXF5U : BulletBehavior
{
    [SerializeField] float timeDelay = 1.5f;

    protected override void OnEnable()
    {
        StartCoroutine(Wait());
    }


    protected override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "EnemyBullet")
        {
            this.gameObject.SetActive(false);
            col.gameObject.SetActive(false);
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(timeDelay);
        if (this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
        }

    }
}
