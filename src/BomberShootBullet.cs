using SkyGameKit;
using UnityEngine;

// Token: 0x02000178 RID: 376
public class BomberShootBullet : EnemyEx
{
    // Token: 0x1700014E RID: 334
    // (get) Token: 0x06000B4F RID: 2895 RVA: 0x000528E2 File Offset: 0x00050AE2
    // (set) Token: 0x06000B50 RID: 2896 RVA: 0x000528EA File Offset: 0x00050AEA
    public override long CurrentHP
    {
        get
        {
            return this._currentHP;
        }
        set
        {
            long previousHP = this._currentHP;
            this._currentHP = value;
            // Assigning HP while State is 0 only stores the value; the bar and death handling run
            // only after that.
            if (this.State != 0)
            {
                if (this.CurrentHP <= 0L)
                {
                    if (previousHP <= 0L)
                    {
                        return;
                    }
                    if (this.BarHp != null)
                    {
                        this.BarHp.SetActive(false);
                    }
                    // The death shot fires at once, but Die is put off by 0.01 seconds so the
                    // enemy is still alive while ShotBullet runs.
                    this.ShotBullet();
                    base.Delay(0.01f, delegate()
                    {
                        this.Die(EnemyKilledBy.Player);
                        PersistentSingleton<GameStatistic>.Instance.enemyAircraftKilledNumber++;
                    });
                    return;
                }
                if (this.ProgessHp != null)
                {
                    // Bar width is the HP fraction, e.g. 30 of 120 HP gives an x scale of 0.25; y
                    // and z are kept.
                    this.ProgessHp.transform.localScale = new Vector3((float)this.CurrentHP / (float)this.startHP, this.ProgessHp.transform.localScale.y, this.ProgessHp.transform.localScale.z);
                }
                if (this.BarHp != null)
                {
                    this.BarHp.SetActive(true);
                }
            }
        }
    }
}
