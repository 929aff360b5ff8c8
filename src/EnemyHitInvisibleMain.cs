/*
 * A hit handler that also fires a hide animation trigger two seconds after the first bullet of
 * each run of hits.
 */
using SkyGameKit;
using UnityEngine;

public class EnemyHitInvisibleMain : EnemyHitDame
{
    public Animator anim;

    private const string hide = "hide";

    /// <summary>
    /// Counts bullet hits since the last hide. Only the first hit schedules the timer; later hits
    /// within those two seconds just add to the count.
    /// </summary>
    private int dem;

    private int isCheck;

    /// <summary>
    /// Clears the hit count each time the object is enabled, so a reused enemy starts fresh.
    /// </summary>
    protected override void OnEnable()
    {
        dem = 0;
        isCheck = 0;
    }
    protected override void  OnTriggerEnter2D(Collider2D col)
    {
        switch (col.tag)
        {
            case "PlayerBullet":
         
                BulletCore PlayerBullet = col.GetComponent<BulletCore>();
                enemyBehavior.CurrentHP -= PlayerBullet.power;
                ActiveBlinkRenderer();
                dem++;
                if (dem == 1 && gameObject.activeInHierarchy)
                {
                    this.Delay(2f, () =>
                    {
                        dem = 0;
                        anim.SetTrigger(hide);
                    });
                }
                break;
            case "Player":
                if (enemyBehavior.powerEnemyEditor.crashingType == CrashingType.PlayerDie)
                {
                    int numCrashDamage = col.transform.parent.GetComponent<PlayerStats>().GetCrashingDamage();
                    enemyBehavior.CurrentHP -= numCrashDamage;
                }
                else
                {
                    // Subtracting the current value sets HP to exactly 0.
                    long numHP = enemyBehavior.CurrentHP;
                    enemyBehavior.CurrentHP -= numHP;
                }
                break;
        }
    }
}
