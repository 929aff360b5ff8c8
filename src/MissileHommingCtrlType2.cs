/*
 * Turns a missile bullet into a wider blast on contact. Touching an Enemy grows its circle
 * collider from radiusDefault to radiusTakeDame, and Explosion runs 0.01 s later with the larger
 * radius in place. Each enable resets the radius, which matters when the object is reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissileHommingCtrlType2 : BulletBehavior
{

    public float radiusDefault = 0.3f;
    public float radiusTakeDame = 2f;
    public CircleCollider2D box;

    protected override void OnEnable()
    {
        base.OnEnable();
        box.radius = radiusDefault;
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            box.radius = radiusTakeDame;
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.01f);
        Explosion();
    }
}
