/*
 * Piercing bullet that grows from half scale to 2 over half a second and carries a power budget.
 * Each enemy it touches subtracts that enemy's current HP from the budget, and the bullet
 * deactivates at zero or below.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using DigitalRuby.LightningBolt;
using MoreMountains.InventoryEngine;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;

public class BulletBehaviorHavillandNormal : BulletBehavior
{
    private long powerCur = 0;
    private EnemyBehavior enemyBehavior;
    protected override void OnEnable()
    {
        base.OnEnable();
        transform.SetLocalScale(0.5f, 0.5f, 0.5f);
        // The budget resets to power on every enable. Example: with power 300, enemies at 100 and
        // 150 HP leave 50, and a third at 60 makes it -10, so the bullet deactivates there.
        powerCur = power;
        transform.DOScale(2, 0.5f);
    }
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            EnemyHitDame enemyHitDame = collision.GetComponent<EnemyHitDame>();
            if (enemyHitDame == null) return;
            enemyBehavior = enemyHitDame.enemyBehavior;
            HitDame(enemyBehavior.CurrentHP);
        }
    }

    private void HitDame(long dame)
    {
        powerCur -= dame;
        if (powerCur <= 0)
        {
            this.gameObject.SetActive(false);
        }
    }
}
