/*
 * Overrides an enemy's HP setter. The first drop to zero or below hides the health bar and fires a
 * bullet, then kills the enemy after a 0.01 second delay and counts the kill. Any HP above zero
 * rescales the bar instead.
 */
using SkyGameKit;
using UnityEngine;

public class BomberShootBullet : EnemyEx
{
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
            if (this.State != 0)
            {
                if (this.CurrentHP <= 0L)
                {
                    // Only the crossing into zero acts. Without this, further hits on an enemy
                    // already at zero would shoot and count the kill again.
                    if (previousHP <= 0L)
                    {
                        return;
                    }
                    if (this.BarHp != null)
                    {
                        this.BarHp.SetActive(false);
                    }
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
                    // Bar width follows the HP fraction; for example, 50 of 200 gives an x scale
                    // of 0.25.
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
