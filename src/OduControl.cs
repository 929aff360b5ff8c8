/*
 * Pooled object built on BurnTank. On enable it picks a run animation from its screen quadrant,
 * then drifts downward every frame and returns itself to ExplosionPool once it leaves the camera
 * bounds by more than offsetDeactive. DisSpawn despawns it only if the pool still counts it as
 * spawned.
 */
using MoreMountains.Tools;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class OduControl : BurnTank
{
    public Animator anim;
    private void OnEnable()
    {
        // The checks run in order, so points on an axis take the first match: y = 0 with x >= 0
        // plays run1, x = 0 with y < 0 plays run2, and y = 0 with x < 0 plays run3.
        if (transform.position.x >= 0)
        {
            if (transform.position.y >= 0)
            {
                anim.Play("run1");
                return;
            }
        }
        if (transform.position.x >= 0)
        {
            if (transform.position.y <= 0)
            {
                anim.Play("run2");
                return;
            }
        }
        if (transform.position.x <= 0)
        {
            if (transform.position.y <= 0)
            {
                anim.Play("run3");
                return;
            }
        }
        if (transform.position.x <= 0)
        {
            if (transform.position.y >= 0)
            {
                anim.Play("run4");
            }
        }
    }
    protected override void Update()
    {
        // deltaTime is an inherited field and is refreshed here before it is used.
        deltaTime = Time.deltaTime;

        // Falls at the decoration scroll speed plus 1.5 units per second; for example, speed 2
        // gives 3.5 units per second.
        Vector3 position = -Vector3.up * (DecorationManager.Instance.speed + 1.5f) * deltaTime;
        transform.position += position;

        if (transform.position.x > topRightCamera.x + offsetDeactive ||
            transform.position.y > topRightCamera.y + offsetDeactive ||
            transform.position.x < bottomLeftCamera.x - offsetDeactive ||
            transform.position.y < bottomLeftCamera.y - offsetDeactive)
        {
            PoolManager.Pools["ExplosionPool"].Despawn(this.transform);
        }
    }
    public void DisSpawn()
    {
        if (PoolManager.Pools["ExplosionPool"].IsSpawned(this.transform))
            PoolManager.Pools["ExplosionPool"].Despawn(this.transform);
    }
}
