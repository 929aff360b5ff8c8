/*
 * Keeps its own hit points for one part of a multi-laser enemy, copied from enemyBehavior each
 * time it is enabled. A player bullet entering the trigger subtracts its power, blinks the
 * renderer, explodes the bullet and refreshes the bar. At zero HP it disables the
 * ChildEnemyMultipleLaser found on this object or an ancestor, invokes
 * parentEnemyLaser.killGunLaser and spawns the death explosion.
 */
using DarkTonic.MasterAudio;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;
using MoreMountains.Tools;

public class EnemyLaserHitDame : EnemyHitDame
{
    int check;
    public long CurrentHP;
    public long startHp;
    ChildEnemyMultipleLaser childEnemyLaser;
    public EnemyMultipleLaser parentEnemyLaser;
    public GameObject dieExplosion;
    public GameObject BarHp;
    public GameObject ProgessHp;
    protected override void Awake()
    {
        base.Awake();
        if (childEnemyLaser == null)
        {
            childEnemyLaser = GetComponentInParent<ChildEnemyMultipleLaser>();
        }
    }
    protected override void OnEnable()
    {
        check = 0;
        // Copied on every enable, so damage from an earlier life does not carry over.
        CurrentHP = enemyBehavior.CurrentHP;
        startHp = enemyBehavior.startHP;
    }
    public void ActiveProgessBarHp()
    {
        if (CurrentHP <= 0)
        {
            childEnemyLaser.gameObject.SetActive(false);
            parentEnemyLaser.killGunLaser.Invoke();
            if (dieExplosion != null)
            {
                Fu.SpawnExplosion(dieExplosion, transform.position, Quaternion.identity);
            }
            if (BarHp != null)
            {
                BarHp.SetActive(false);
            }
        }
        else
        {
            if (ProgessHp != null)
            {
                // Bar width is the fraction of HP left: 30 of 120 gives an x scale of 0.25.
                ProgessHp.transform.localScale = new Vector3((float)CurrentHP / (float)startHp, ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);
            }
            if (BarHp != null)
            {
                BarHp.SetActive(true);
            }
        }

    }
    protected override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("PlayerBullet"))
        {
            BulletCore tmp = col.GetComponent<BulletCore>();
            OnHit(tmp.power);
            tmp.Explosion();
        }
    }

    public override void OnHit(float power)
    {
        // The cast truncates the power, so 2.9 deals 2.
        CurrentHP -= (int)power;
        ActiveBlinkRenderer();
        ActiveProgessBarHp();
    }
}
