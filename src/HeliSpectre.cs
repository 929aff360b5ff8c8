/*
 * Drives a boss helicopter through editor-configured actions: guns chosen by number, wing
 * animations, visual parts, its tag, and a timed lock-on laser attack. It also overrides HP
 * handling to update its health bar and to raise a death event. ShootControl starts the attack
 * loop: Wait calls ShootTarget every 5 s, and ShootTarget schedules its own stop after
 * timeStopToShot.
 */
using SkyGameKit;
using UnityEngine;

public class HeliSpectre : EnemyMamaPlane
{
    [EnemyEventCustom(displayName = "Sự kiện dùng để Check Hết Hp")]
    public EnemyEvent CheckHetHp;

    public GameObject explose;
    public Animator[] animCanh;
    public GameObject Vo;
    public GameObject Avatar;
    public GameObject[] TrailRocket;
    public UbhShotCtrl[] ubh_ShotCtrl;
    public LockOnTarget lockOnTarget;
    public UbhShotCtrl ubhShotCtrlMain;
    public GameObject gunLaser;
    public GameObject gunWarning;
    public float timeStopToShot = 1.5f;

    public override long CurrentHP
    {
        get { return _currentHP; }
        set
        {
            _currentHP = value;
            // HP changes on a pooled boss only store the value, with no bar update or death
            // handling.
            if (State != EnemyState.Pooled)
            {
                // On HP of 0 or less, the bar is hidden, money is dropped unless dropping is
                // switched off, CheckHetHp is raised and the boss kill count goes up.
                if (CurrentHP <= 0)
                {
                    if (BarHp != null)
                    {
                        BarHp.SetActive(false);
                    }
                    if (!GameStatistic.Instance.isStopDropMoney)
                    {
                        DropMoney();
                    }
                    CheckHetHp?.Invoke();
                    GameStatistic.Instance.enemyBossKilledNumber++;
                }
                else
                {
                    // The float cast avoids integer division. For example, 300 of 1000 HP gives
                    // 0.3, which becomes the bar's x scale.
                    var percent = ((float) CurrentHP / startHP);
                    EventCheckHPEnemy(percent);
                    if (ProgessHp != null)
                    {
                        ProgessHp.transform.localScale = new Vector3(percent, ProgessHp.transform.localScale.y,
                            ProgessHp.transform.localScale.z);
                    }
                    if (BarHp != null)
                    {
                        BarHp.SetActive(true);
                    }
                }
            }
        }
    }

    [EnemyAction]
    public void ShotBulletbyId(int IdGun, float timeDelay)
    {
        // IdGun is 1-based, so IdGun 1 starts ubh_ShotCtrl[0] after timeDelay seconds. The check
        // only skips an empty array.
        if(ubh_ShotCtrl.Length > 0)
        {
            this.Delay(timeDelay, () =>
            {
                ubh_ShotCtrl[IdGun - 1].StartShotRoutine();
            });
            
        }
    }
    [EnemyAction]
    public void StopBulletbyId(int IdGun)
    {
        if(ubh_ShotCtrl.Length > 0)
        {
            ubh_ShotCtrl[IdGun - 1].StopShotRoutine();
        }
    }

    [EnemyAction]
    public void PlayAnimationCanh(string NameAnimation)
    {
        // The same animation plays on every wing animator at once.
        for (int i = 0; i < animCanh.Length; i++)
        {
            animCanh[i].Play(NameAnimation);
        }
    }

    [EnemyAction]
    public void ActiveExplose()
    {
        if(explose != null)
        {
            Fu.SpawnExplosion(explose, transform.position, transform.rotation);
        }
    }

     private void OnDisable()
     {
        StopCoroutine(Wait());
    }
    
    [EnemyAction]
    public void ActiveAvatar(bool active)
    {
        Avatar.SetActive(active);
    }

    [EnemyAction]
    public void ActiveVo(bool active)
    {
        Vo.SetActive(active);
    }

    [EnemyAction]
    public void ActiveTrailRocket(bool active)
    {
        for (int i = 0; i < TrailRocket.Length; i++)
        {
            TrailRocket[i].SetActive(active);
        }
    }

    [EnemyAction]
    public void ActiveTag(bool active)
    {
        // Switches between "Enemy" and "Default". Triggers that check this object for the "Enemy"
        // tag only treat it as a target while it is tagged "Enemy".
        if(active)
        {
            gameObject.tag = "Enemy";
        }
        else
        {
            gameObject.tag = "Default";
        }
    }

    [EnemyAction]
    public void ShootControl()
    {
        // The warning shows for 2 s before the first lock-on and the start of the firing loop.
        gunWarning.SetActive(true);
        this.Delay(2, () =>
        {
            lockOnTarget.FindTarget();
            StartCoroutine(Wait());

        });
    }

    public System.Collections.IEnumerator Wait()
    {
        while(true)
        {
            ShootTarget();        
            // Each 5 s cycle fires for timeStopToShot seconds, 1.5 by default, and spends the rest
            // showing the warning while re-aiming.
            yield return new WaitForSeconds(5);
        }
    }

    private void ShootTarget()
    {
        // The lock-on target is cleared while firing and found again only when firing stops.
        lockOnTarget.m_targetTransform = null;
        ubhShotCtrlMain.StartShotRoutine();
        gunLaser.SetActive(true);
        gunWarning.SetActive(false);
        this.Delay(timeStopToShot, () =>
        {
            lockOnTarget.FindTarget();
            ubhShotCtrlMain.StopShotRoutine();
            gunLaser.SetActive(false);
            gunWarning.SetActive(true);
        });
    }
}
