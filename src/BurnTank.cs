/*
 * Scrolls a pooled object downward each frame at the shared decoration speed. Once it leaves the
 * camera rectangle widened by offsetDeactive, it goes back to the explosion pool. The corners are
 * read only once, in Awake, so later camera changes are not seen.
 */
using MoreMountains.Tools;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class BurnTank : MonoBehaviour
{
    private void Awake()
    {
        this.bottomLeftCamera = SgkCamera.bottomLeft;
        this.topRightCamera = SgkCamera.topRight;
    }

    protected virtual void Update()
    {
        this.deltaTime = Time.deltaTime;
        Vector3 b = -Vector3.up * DecorationManager.Instance.speed * this.deltaTime;
        base.transform.position += b;
        // With bottomLeft.y at -5 and an offset of 1, the object despawns once its y falls below
        // -6.
        if (base.transform.position.x > this.topRightCamera.x + this.offsetDeactive || base.transform.position.y > this.topRightCamera.y + this.offsetDeactive || base.transform.position.x < this.bottomLeftCamera.x - this.offsetDeactive || base.transform.position.y < this.bottomLeftCamera.y - this.offsetDeactive)
        {
            PoolManager.Pools["ExplosionPool"].Despawn(base.transform);
        }
    }

    [Header("Offset Camera Deactive Bullet X-Y")]
    public float offsetDeactive;

    public Vector3 bottomLeftCamera;

    public Vector3 topRightCamera;

    public float deltaTime;
}
