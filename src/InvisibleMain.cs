using PathologicalGames;
using SkyGameKit;
using UnityEngine;

/// <summary>
/// Moves an enemy between two sorting layers: Show puts its three sprites above and enables the
/// hitbox. Hide puts them below, disables the hitbox and stops firing. Shoot turns on a repeating
/// fire loop driven by Update, and GunGrowUp fires once after its grow animation only while that
/// loop is off. On death it spawns MainDie from EnemyPool.
/// </summary>
public class InvisibleMain : EnemyEx
{
    public GameObject MainDie;
    public SpriteRenderer avartar;
    public SpriteRenderer Gun;
    public SpriteRenderer Xoay;
    public Animator animGun;
    const string GUNSHOOT = "ShootGunMain";
    const string GUNGROWUP = "NhoLen";
    /// <summary>
    /// True between Shoot and Hide. It gates the Update fire loop and the single shot in GunGrowUp.
    /// </summary>
    private bool checkshoot;
    public SortingLayer sortingLayer;
    public float TimeCurrentMain = 4f;
    float TimeDelayMain = 0f;
    [EnemyAction]
    public void MainGrowUp()
    {
        anim.SetTrigger("Main");
    }

    public void Show()
    {
        boxEnemy.SetActive(true);
        // Offsets of +1 and +2 keep the rotating part over the avatar and the gun on top, in
        // either layer.
        avartar.sortingOrder = sortingLayer.SortingLayerAbove;
        Xoay.sortingOrder = sortingLayer.SortingLayerAbove + 1;
        Gun.sortingOrder = sortingLayer.SortingLayerAbove + 2;

    }
    public void Hide()
    {
        checkshoot = false;
        ubhShotCtrl.StopShotRoutine();
        boxEnemy.SetActive(false);
        avartar.sortingOrder = sortingLayer.SortingLayerBelow;
        Xoay.sortingOrder = sortingLayer.SortingLayerBelow + 1;
        Gun.sortingOrder = sortingLayer.SortingLayerBelow + 2;
    }
    public void Shoot()
    {
        checkshoot = true;
    }
    public void GunGrowUp()
    {
        animGun.Play(GUNGROWUP);
        this.Delay(1f, () =>
        {
            if (!checkshoot)
            {
                animGun.Play(GUNSHOOT);
                ShotBullet();
            }
        });
    }
    private void Update()
    {
        if (checkshoot)
        {
            // TimeDelayMain starts at 0, so the first Update after Shoot fires. With
            // TimeCurrentMain 4, shots are queued at t, t+4, t+8 and so on. Each shot goes off
            // 0.1s later unless Hide has cleared checkshoot by then.
            if (Time.time > TimeDelayMain)
            {
                TimeDelayMain = Time.time + TimeCurrentMain;
                this.Delay(0.1f, () =>
                {
                    if (checkshoot)
                    {
                        ShotBullet();
                    }
                });
            }

        }
    }
    public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
    {
        base.Die(type);
        if (MainDie != null)
        {
            // The copy appears 0.64 units to the right of this enemy.
            GameObject objSpawn = PoolManager.Pools["EnemyPool"].Spawn(MainDie, transform.position + new Vector3(0.64f, 0, 0), Quaternion.identity).gameObject;
        }
    }
}
