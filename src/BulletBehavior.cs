using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player bullet with its own flight: UpdateBullet runs every frame, and a bullet that follows
/// the background (followBG) is listed in bulletFollowBG while enabled so the scrolling moves it.
/// It explodes on touching an enemy.
/// </summary>
public class BulletBehavior : BulletCore
{
    public static List<BulletBehavior> bulletFollowBG = new List<BulletBehavior>();

    public bool followBG;

    protected override void OnEnable()
    {
        base.OnEnable();
        if (followBG)
        {
            bulletFollowBG.Add(this);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        bulletFollowBG.Remove(this);
    }

    private void Update()
    {
        UpdateBullet(Time.deltaTime);
    }

    public virtual void UpdateBullet(float deltaTime)
    {
    }

    public void UpdateFollowBG(Vector3 move)
    {
        transform.position += move;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Explosion();
        }
    }
}
