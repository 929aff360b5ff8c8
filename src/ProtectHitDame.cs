/*
 * Health of a protected object. It takes damage from enemy bullets and crashing enemies, briefly
 * shows HP as a percentage, scales an HP bar, and ends the level as lost when HP reaches zero.
 * Starting HP comes from ProtectionLevelManager in Awake and is restored on each enable, which
 * also subscribes to the level-state and player-death events; OnDisable removes those
 * subscriptions. On Victory it records the remaining HP, spawns an airport and, seven seconds
 * later, shrinks the mover and pulls it toward the airport every frame.
 */
using DG.Tweening;
using MoreMountains.Tools;
using SkyGameKit;
using System.Collections;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProtectHitDame : MonoBehaviour
{
    public RandomMove move;
    public int maxHP;
    public int currentHp = 0;
    public GameObject explosionPrefab;
    public GameObject ProgessHp;
    public GameObject airPort;
    public TextMeshPro txtProgessHp;
    private BulletCore bullet;
    EnemyBehavior enemyBehavior;
    Coroutine CoroutineCanTakeDamage = null;
    public bool protectCanTakeDamage = false;
    /// <summary>
    /// After a hit, damage is still accepted for timeForPlayerNoHitDamageAgains (0 s) and then
    /// blocked for timeForPlayerHitDamageAgains (0.4 s).
    /// </summary>
    float timeForPlayerNoHitDamageAgains = 0.0f;
    float timeForPlayerHitDamageAgains = 0.4f;

    private void Awake()
    {
        maxHP = ProtectionLevelManager.Instance.GetStartHp();
        // Awake runs once, so maxHP stays fixed for this instance even when it is enabled again.
        protectCanTakeDamage = true;
    }
    void OnEnable()
    {
        currentHp = maxHP;
        txtProgessHp.gameObject.SetActive(false);
        SgkSingleton<LevelManager>.Instance.OnStateChange += StateLevel;
        SgkSingleton<UIStatePlayInGame>.Instance.playerDieEnd += Die;
    }

    void OnDisable()
    {
        if (SgkSingleton<LevelManager>.Instance != null)
        {
            SgkSingleton<LevelManager>.Instance.OnStateChange -= StateLevel;
        }
        if (SgkSingleton<UIStatePlayInGame>.Instance != null)
        {
            SgkSingleton<UIStatePlayInGame>.Instance.playerDieEnd -= Die;
        }
        if (CoroutineCanTakeDamage != null)
        {
            StopCoroutine(CoroutineCanTakeDamage);
            CoroutineCanTakeDamage = null;
        }
        // Restoring the flag keeps a re-enabled object from staying invulnerable if it was
        // disabled during the blocked window.
        protectCanTakeDamage = true;
    }

    private void StateLevel()
    {
        if (SgkSingleton<LevelManager>.Instance.State == LevelState.Victory)
        {
            Transform airPorts = Fu.SpawnExplosion(airPort, new Vector2(0, 12), Quaternion.identity);
            move.isMove = false;
            this.Delay(7f, () =>
            {
                move.transform.DOScale(0.65f, 1.5f);
                // The follow stream stops once HP is no longer positive or the object goes
                // inactive, and AddTo disposes it with this component; each frame it places the
                // mover 0.07 units from this object's position toward the airport.
                Observable.EveryUpdate().TakeWhile(x => currentHp > 0 && this.gameObject.activeInHierarchy == true).Subscribe(x => 
                {
                    move.transform.position = Vector3.MoveTowards(this.transform.position, airPorts.position, 0.07f);
                }).AddTo(this);
            });
            // The remaining HP is stored at once, before the seven-second delay runs.
            ProtectionLevelManager.Instance.SetRemainHp(currentHp);
        }
    }

    private void Die()
    {
        ProtectionLevelManager.Instance.SetRemainHp(0);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("EnemyBullet"))
        {
            bullet = collision.GetComponent<BulletCore>();
            // Regular enemy bullets have Explosion called on contact, while BulletFire hits deal
            // damage without it.
            bullet.Explosion();
            HitDamage(bullet.power);
        }
        else if (collision.CompareTag("BulletFire"))
        {
            bullet = collision.GetComponent<BulletCore>();
            HitDamage(bullet.power);
            
        }
        else if (collision.CompareTag("Enemy"))
        {
            EnemyHitDame enemyHitDame = collision.GetComponent<EnemyHitDame>();
            if (enemyHitDame != null)
            {
                enemyBehavior = enemyHitDame.enemyBehavior;
                // Enemies with the EnemyDie crash type deal their configured crash damage.
                if (enemyBehavior.powerEnemyEditor.crashingType == CrashingType.EnemyDie)
                {
                    HitDamage(enemyBehavior.powerEnemyEditor.damageCrashHit);
                }
                else
                {
                    // Enemies that are not EnemyDie deal the current HP, so any accepted crash
                    // drops HP to zero.
                    HitDamage(currentHp);
                }
            }      
        }else if (collision.CompareTag("EnemyOneHit"))
        {
            // One-hit enemies deal damage equal to the current HP, so an accepted hit leaves zero.
            HitDamage(currentHp);
        }
    }

    private void HitDamage(int dame)
    {
        if (protectCanTakeDamage)
        {
            // HP is not clamped: 30 HP hit for 50 becomes -20, and with maxHP 100 the text shows
            // -20%.
            currentHp -= dame;
            txtProgessHp.gameObject.SetActive(true);
            // The percentage is truncated: 110 of 200 shows 55%, and 1 of 300 shows 0%.
            txtProgessHp.SetText("{0}%", (int)(currentHp * 100f / maxHP));
            // Coroutines and delays cannot start on an inactive object, so the hide timer and the
            // damage window start only while the object is active.
            if (gameObject.activeInHierarchy)
            {
                this.Delay(1.5f, () =>
                {
                    txtProgessHp.gameObject.SetActive(false);
                });
                // With the default wait of 0 s, damage is blocked from about the next frame for
                // 0.4 s.
                CoroutineCanTakeDamage = StartCoroutine(CoroutineTurnOffCanTakeDamage());
            }
            
            // When HP reaches zero it records zero remaining HP, hides the mover, ends the level
            // as lost and spawns an explosion; the HP bar is not updated on this path.
            if (currentHp <= 0)
            {
                Die();
                move.gameObject.SetActive(false);
                if (LevelManager.Instance != null)
                {
                    LevelManager.Instance.EndLevel(false);
                }
                else
                {
                    SgkLog.LogError("Không có LevelManager");
                }
                Fu.SpawnExplosion(explosionPrefab, transform.position, Quaternion.identity);
            }
            else
            {
                // The bar's x scale is the HP fraction; for example, 110 of 200 gives 0.55.
                ChangeValueHearthBar((float)currentHp / (float)maxHP);
            }
        }
        
    }
    public void ChangeValueHearthBar(float valueAmount)
    {
        // Only the x scale changes, and y and z keep their current values.
        ProgessHp.transform.localScale = new Vector3(valueAmount, ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);
    }

    IEnumerator CoroutineTurnOffCanTakeDamage()
    {
        yield return new WaitForSeconds(timeForPlayerNoHitDamageAgains);
        protectCanTakeDamage = false;
        yield return new WaitForSeconds(timeForPlayerHitDamageAgains);
        protectCanTakeDamage = true;
    }
}
