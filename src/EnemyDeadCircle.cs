using SkyGameKit;
using UnityEngine;

// Token: 0x02000162 RID: 354
public class EnemyDeadCircle : EnemyEx
{
    // Token: 0x06000AEF RID: 2799 RVA: 0x00051418 File Offset: 0x0004F618
    private void OnDisable()
    {
        // Clearing count on disable lets a reused enemy get its second health phase again.
        this.count = 0;
        this.boxEnemy.SetActive(false);
    }

    // Token: 0x170000EF RID: 239
    // (get) Token: 0x06000AF0 RID: 2800 RVA: 0x0005142D File Offset: 0x0004F62D
    // (set) Token: 0x06000AF1 RID: 2801 RVA: 0x00051438 File Offset: 0x0004F638
    public override long CurrentHP
    {
        get
        {
            return this._currentHP;
        }
        set
        {
            this._currentHP = value;
            if (this.State != 0)
            {
                if (this._currentHP <= 0L)
                {
                    if (this.BarHp != null)
                    {
                        this.BarHp.SetActive(false);
                    }
                    // The first time HP reaches zero the enemy is refilled to Hp2 instead of
                    // dying; count marks that phase as used.
                    if (this.count <= 0)
                    {
                        this.count++;
                        // This reassignment re-enters the setter with a positive value, so the bar
                        // is redrawn while startHP still holds the first phase value.
                        this.CurrentHP = this.Hp2;
                        // startHP becomes Hp2 so the next bar widths are a share of the second
                        // phase pool.
                        base.startHP = this.Hp2;
                        if (this.CheckHetHp != null)
                        {
                            this.CheckHetHp();
                        }
                        if (this.ubhShotCtrl != null)
                        {
                            this.ubhShotCtrl.StopShotRoutine();
                        }
                        // The second bar sprite marks phase two; Restart puts back the first.
                        this.ProgessHp.GetComponent<SpriteRenderer>().sprite = this.sprites[1];
                        return;
                    }
                    // Only the second time HP reaches zero kills the enemy, drops money and counts
                    // the kill.
                    this.Die(EnemyKilledBy.Player);
                    this.DropMoney();
                    PersistentSingleton<GameStatistic>.Instance.enemyAircraftKilledNumber++;
                    return;
                }
                else
                {
                    if (this.ProgessHp != null)
                    {
                        this.ProgessHp.transform.localScale = new Vector3((float)this.CurrentHP / (float)base.startHP, this.ProgessHp.transform.localScale.y, this.ProgessHp.transform.localScale.z);
                    }
                    if (this.BarHp != null)
                    {
                        this.BarHp.SetActive(true);
                    }
                }
            }
        }
    }

    // Token: 0x06000AF2 RID: 2802 RVA: 0x00051590 File Offset: 0x0004F790
    [EnemyAction]
    public void ShotBullet2()
    {
        // The second shot pattern starts 1.5 seconds after this action is called.
        base.Delay(1.5f, delegate()
        {
            this.ubhShotCtrl2.StartShotRoutine(0f);
        });
    }

    // Token: 0x06000AF3 RID: 2803 RVA: 0x000515B1 File Offset: 0x0004F7B1
    [EnemyAction]
    public void ShowBox()
    {
        this.boxEnemy.SetActive(true);
    }

    // Token: 0x06000AF4 RID: 2804 RVA: 0x000515BF File Offset: 0x0004F7BF
    [EnemyAction]
    public void HideBox()
    {
        this.boxEnemy.SetActive(false);
    }

    // Token: 0x06000AF5 RID: 2805 RVA: 0x000515D0 File Offset: 0x0004F7D0
    [EnemyAction]
    public void ActiveExploseWing()
    {
        if (this.exploseWing != null)
        {
            // Both wing explosions come from one prefab; nothing spawns when it is unset.
            global::SkyGameKit.Fu.SpawnExplosion(this.exploseWing, this.pointWingLeft.position, Quaternion.identity);
            global::SkyGameKit.Fu.SpawnExplosion(this.exploseWing, this.pointWingRight.position, Quaternion.identity);
        }
    }

    // Token: 0x06000AF6 RID: 2806 RVA: 0x00051628 File Offset: 0x0004F828
    public override void Restart()
    {
        // Base Restart runs first, then the first phase sprite is restored.
        base.Restart();
        this.ProgessHp.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        // Hp2 is looked up per restart from the current chapter plus one and the difficulty, with
        // the 1 selecting the second phase values.
        this.Hp2 = EnemyInfoWrapper.GetEnemyHP(base.powerEnemyEditor.IDEnemyChapter, CampainLevelManager.Instance.CurrentChapter + 1, 1, CampainLevelManager.Instance.CurrentDifficult);
    }

    // Token: 0x040008CA RID: 2250
    [EnemyEventCustom(displayName = "Sự kiện dùng để Check Hết Hp")]
    public EnemyEvent CheckHetHp;

    // Token: 0x040008CB RID: 2251
    private int count;

    // Token: 0x040008CC RID: 2252
    public Sprite[] sprites;

    // Token: 0x040008CD RID: 2253
    private long Hp2;

    // Token: 0x040008CE RID: 2254
    public UbhShotCtrl ubhShotCtrl2;

    // Token: 0x040008CF RID: 2255
    public GameObject exploseWing;

    // Token: 0x040008D0 RID: 2256
    public Transform pointWingLeft;

    // Token: 0x040008D1 RID: 2257
    public Transform pointWingRight;
}
