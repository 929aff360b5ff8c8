/*
 * Gives an enemy two HP phases. The first time HP reaches zero, it is refilled to Hp2, which also
 * becomes the bar's reference value. At the same moment the CheckHetHp event fires, the first shot
 * routine stops and the bar sprite changes. The next time HP reaches zero, the enemy dies, drops
 * money and counts the kill. Restart and OnDisable reset the phase for reuse.
 */
using SkyGameKit;
using UnityEngine;

public class EnemyDeadCircle : EnemyEx
{
    private void OnDisable()
    {
        // Clears the phase counter so the next spawn gets its second HP phase again.
        this.count = 0;
        this.boxEnemy.SetActive(false);
    }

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
                    if (this.count <= 0)
                    {
                        this.count++;
                        // This assignment passes through this setter again, with count already at
                        // 1.
                        this.CurrentHP = this.Hp2;
                        base.startHP = this.Hp2;
                        if (this.CheckHetHp != null)
                        {
                            this.CheckHetHp();
                        }
                        if (this.ubhShotCtrl != null)
                        {
                            this.ubhShotCtrl.StopShotRoutine();
                        }
                        // Index 1 marks the second phase; Restart puts back index 0.
                        this.ProgessHp.GetComponent<SpriteRenderer>().sprite = this.sprites[1];
                        return;
                    }
                    this.Die(EnemyKilledBy.Player);
                    this.DropMoney();
                    PersistentSingleton<GameStatistic>.Instance.enemyAircraftKilledNumber++;
                    return;
                }
                else
                {
                    if (this.ProgessHp != null)
                    {
                        // Bar width is HP over startHP; for example, 300 of 1200 in the second
                        // phase gives an x scale of 0.25.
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

    [EnemyAction]
    public void ShotBullet2()
    {
        // The second shot routine starts 1.5 seconds after the action is called.
        base.Delay(1.5f, delegate()
        {
            this.ubhShotCtrl2.StartShotRoutine(0f);
        });
    }

    [EnemyAction]
    public void ShowBox()
    {
        this.boxEnemy.SetActive(true);
    }

    [EnemyAction]
    public void HideBox()
    {
        this.boxEnemy.SetActive(false);
    }

    [EnemyAction]
    public void ActiveExploseWing()
    {
        // Nothing happens when no wing prefab is set.
        if (this.exploseWing != null)
        {
            global::SkyGameKit.Fu.SpawnExplosion(this.exploseWing, this.pointWingLeft.position, Quaternion.identity);
            global::SkyGameKit.Fu.SpawnExplosion(this.exploseWing, this.pointWingRight.position, Quaternion.identity);
        }
    }

    public override void Restart()
    {
        base.Restart();
        this.ProgessHp.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        // Hp2 is read afresh on each restart from the enemy's chapter ID, the current chapter plus
        // one and the current difficulty.
        this.Hp2 = EnemyInfoWrapper.GetEnemyHP(base.powerEnemyEditor.IDEnemyChapter, CampainLevelManager.Instance.CurrentChapter + 1, 1, CampainLevelManager.Instance.CurrentDifficult);
    }

    [EnemyEventCustom(displayName = "Sự kiện dùng để Check Hết Hp")]
    public EnemyEvent CheckHetHp;

    /// <summary>
    /// Holds 0 before the first zero-HP event and 1 after it; this value decides between refilling
    /// HP and dying.
    /// </summary>
    private int count;

    public Sprite[] sprites;

    private long Hp2;

    public UbhShotCtrl ubhShotCtrl2;

    public GameObject exploseWing;

    public Transform pointWingLeft;

    public Transform pointWingRight;
}
