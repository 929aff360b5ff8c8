using SkyGameKit;
using UnityEngine;

// Token: 0x020001E4 RID: 484
public class EnemyBomberCarry : EnemyEx
{
    // Token: 0x06001081 RID: 4225 RVA: 0x0006F5ED File Offset: 0x0006D7ED
    private void OnDisable()
    {
        // Only bom2 is null-checked explicitly; both bombs are shown again when disabled, so a
        // pooled reuse starts with its bombs.
        if (this.bom1 && this.bom2 != null)
        {
            this.bom1.SetActive(true);
            this.bom2.SetActive(true);
        }
    }

    // Token: 0x06001082 RID: 4226 RVA: 0x0006F626 File Offset: 0x0006D826
    [EnemyAction]
    public void ShotHoming()
    {
        // The shot fires only when both bomb objects are set, and the bombs are hidden as they
        // launch.
        if (this.bom1 && this.bom2 != null)
        {
            this.bom1.SetActive(false);
            this.bom2.SetActive(false);
            this.ShotBullet();
        }
    }

    // Token: 0x04000CCC RID: 3276
    public GameObject bom1;

    // Token: 0x04000CCD RID: 3277
    public GameObject bom2;
}
