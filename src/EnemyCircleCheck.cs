using System.Collections;
using UnityEngine;

// Token: 0x0200019F RID: 415
public class EnemyCircleCheck : MonoBehaviour
{
    // Token: 0x06000EB1 RID: 3761 RVA: 0x000666DB File Offset: 0x000648DB
    private void OnEnable()
    {
        // Resets every piece on enable so a pooled enemy starts in its idle look with the trigger
        // armed.
        this.box.SetActive(false);
        this.warning.SetActive(false);
        this.avatar.SetActive(true);
        this.check.enabled = true;
    }

    // Token: 0x06000EB2 RID: 3762 RVA: 0x0006670B File Offset: 0x0006490B
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Any Player contact starts the countdown; the trigger is turned off first inside
            // Wait, so the sequence runs once.
            base.StartCoroutine(this.Wait());
        }
    }

    // Token: 0x06000EB3 RID: 3763 RVA: 0x00066725 File Offset: 0x00064925
    private IEnumerator Wait()
    {
        this.check.enabled = false;
        this.warning.SetActive(true);
        this.avatar.SetActive(false);
        yield return new WaitForSeconds(this.timeWarning);
        this.warning.SetActive(false);
        // The damage box is shown before death so it can act during the 0.05 second gap in
        // WaitDelay.
        this.box.SetActive(true);
        base.StartCoroutine(this.WaitDelay());
        yield break;
    }

    // Token: 0x06000EB4 RID: 3764 RVA: 0x00066734 File Offset: 0x00064934
    private IEnumerator WaitDelay()
    {
        yield return new WaitForSeconds(0.05f);
        this.enemyEx.DieByPlayer();
        yield break;
    }

    // Token: 0x04000A18 RID: 2584
    public EnemyEx enemyEx;

    // Token: 0x04000A19 RID: 2585
    public GameObject box;

    // Token: 0x04000A1A RID: 2586
    public CircleCollider2D check;

    // Token: 0x04000A1B RID: 2587
    public GameObject warning;

    // Token: 0x04000A1C RID: 2588
    public GameObject avatar;

    // Token: 0x04000A1D RID: 2589
    public float timeWarning = 0.5f;
}
