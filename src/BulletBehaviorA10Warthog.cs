/*
 * Fires a short-lived bullet that grows from half scale to scale 2 over half a second and switches
 * itself off after timer seconds. While active, any enemy bullet it touches is switched off as
 * well.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BulletBehaviorA10Warthog : BulletBehavior
{
    public float timer = 0.25f;

    protected override void OnEnable()
    {
        base.OnEnable();
        transform.SetLocalScale(0.5f, 0.5f, 0.5f);
        transform.DOScale(2f, 0.5f);
        // Unity cannot start a coroutine on an inactive object, so the self-disable timer starts
        // only when the object is active in the hierarchy.
        if (gameObject.activeInHierarchy)
            StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {

        }
        else if (collision.tag == "EnemyBullet")
        {
            collision.gameObject.SetActive(false);
        }
    }
}
