using MoreMountains.Tools;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

// Token: 0x020001FC RID: 508
public class BurnTank : MonoBehaviour
{
    // Token: 0x060010DD RID: 4317 RVA: 0x000735C2 File Offset: 0x000717C2
    private void Awake()
    {
        this.bottomLeftCamera = SgkCamera.bottomLeft;
        this.topRightCamera = SgkCamera.topRight;
    }

    // Token: 0x060010DE RID: 4318 RVA: 0x000735DC File Offset: 0x000717DC
    protected virtual void Update()
    {
        this.deltaTime = Time.deltaTime;
        // Moves down at the scenery speed so the wreck stays fixed to the background it fell on.
        Vector3 b = -Vector3.up * DecorationManager.Instance.speed * this.deltaTime;
        base.transform.position += b;
        // The margin lets the wreck leave the screen fully before it is despawned; the camera
        // corners are read once in Awake.
        if (base.transform.position.x > this.topRightCamera.x + this.offsetDeactive || base.transform.position.y > this.topRightCamera.y + this.offsetDeactive || base.transform.position.x < this.bottomLeftCamera.x - this.offsetDeactive || base.transform.position.y < this.bottomLeftCamera.y - this.offsetDeactive)
        {
            // Goes back to the explosion pool rather than being destroyed, so the pool can reuse
            // it.
            PoolManager.Pools["ExplosionPool"].Despawn(base.transform);
        }
    }

    // Token: 0x04001153 RID: 4435
    [Header("Offset Camera Deactive Bullet X-Y")]
    public float offsetDeactive;

    // Token: 0x04001154 RID: 4436
    public Vector3 bottomLeftCamera;

    // Token: 0x04001155 RID: 4437
    public Vector3 topRightCamera;

    // Token: 0x04001156 RID: 4438
    public float deltaTime;
}
