/*
 * Handles the player's temporary states: the pickup radius that the magnet widens, the shield
 * timer, and the wingman, device button, skill and victory effects. Start finds the sibling
 * components, normalises item timings and subscribes to level state changes. Magnet and shield
 * each run one coroutine that a new pickup stops and restarts, so the newest duration wins. The
 * shield coroutine writes playerCanTakeDamage on the health component, which PlayerHealth also
 * writes.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using SkyGameKit;
using SkyGameKit.QuickAccess;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Đây là lớp mẫu, AI thay tất cả chỗ gọi APlayerHealth tring QuickAccess thành lớp này
/// </summary>
public class PlayerState : APlayerState
{
    /// <summary>
    /// Static pickup radius shared by every PlayerState: 2 normally and 10 under the magnet;
    /// box.radius copies it whenever it changes.
    /// </summary>
    public static float radiusBox = 2f;
    public GameObject shieldObj;
    private APlayerHealth playerH;
    private APlayerAttack playerA;
    private PlayerShotManager playerS;
    public CircleCollider2D box;
    // cooldownTime
    private bool isCooldownBoost;
    public GameObject wingmanObject, deviceObject;
    public GameObject skillEffect, winEffect;

    /// <summary>
    /// Health is looked up among children, attack and shots on this object.
    /// </summary>
    protected virtual void Start()
    {
        playerH = GetComponentInChildren<APlayerHealth>();
        playerA = GetComponent<APlayerAttack>();
        playerS = GetComponent<PlayerShotManager>();
        #region giup lam test float point avoid null item active time

        // Treats a zero or negative item time as unset and uses 8 seconds.
        if (itemActiveTime <= 0)
        {
            itemActiveTime = 8;
        }

        #endregion

        // Resets the shared static radius, since a previous player may have left it at 10.
        radiusBox = 2f;
        if (box != null)
        {
            box.radius = radiusBox;
        }

        if (isCooldownBoost)
        {
            itemActiveTime = itemActiveTime / 3;
            timeActiveMagnet = timeActiveMagnet / 3;
        }
        LevelManager.Instance.OnStateChange += StateLevel;
        var levelName = SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Spawns the skill effect 0.2 units above the player and parents it so it follows the ship.
    /// </summary>
    private void UseSkill()
    {
        var explosion = Fu.SpawnExplosion(skillEffect, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), Quaternion.identity);
        explosion.parent = transform;
    }

    /// <summary>
    /// On victory, the win effect appears three seconds later, parented like the skill effect.
    /// </summary>
    private void StateLevel()
    {
        if (LevelManager.Instance.State.Equals(LevelState.Victory))
        {
            if (gameObject.activeInHierarchy)
            {
                this.Delay(3, () =>
            {
                var explosion = Fu.SpawnExplosion(winEffect, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), Quaternion.identity);
                explosion.parent = transform;
            });
            }
        }
    }

    /// <summary>
    /// The skill handler is added here and removed in OnDisable, so each enable adds one
    /// subscription.
    /// </summary>
    private void OnEnable()
    {
        UIStatePlayInGame.Instance.useSkill += UseSkill;
        if (wingmanObject != null)
        {
            // fix bug wingman rotate follow route
            if (SceneManager.GetActiveScene().name.Contains("CombatBossEventA"))
            {
                this.Delay(2, () => { wingmanObject.SetActive(true); });
            }
            else
            {
                wingmanObject.SetActive(true);
            }
        }

        // Without a device the device button is hidden; in the Introduce scene it appears only
        // after a 14-second wait.
        if (deviceObject != null)
        {
            if (SceneManager.GetActiveScene().name.Contains("Introduce"))
            {
                StartCoroutine(DelaySetActiveDeviceButton());
            }
            else
            {
                UIStatePlayInGame.Instance.device.SetActive(true);
            }
        }
        else
        {
            UIStatePlayInGame.Instance.device.SetActive(false);
        }
    }

    /// <summary>
    /// UIStatePlayInGame may already be gone during teardown, hence the null check before
    /// unsubscribing.
    /// </summary>
    private void OnDisable()
    {
        if (wingmanObject != null)
        {
            wingmanObject.SetActive(false);
        }

        if (UIStatePlayInGame.Instance != null)
        {
            UIStatePlayInGame.Instance.useSkill -= UseSkill;
        }
    }

    private IEnumerator DelaySetActiveDeviceButton()
    {
        yield return new WaitForSeconds(14);
        UIStatePlayInGame.Instance.device.SetActive(true);
    }

    /// <summary>
    /// Adds to the Star counter, one by default.
    /// </summary>
    public virtual void AddStar(int number = 1)
    {
        Star += number;
    }


    #region Magnet

    private float activeMagnet;
    private Coroutine magnetRoutine;

    /// <summary>
    /// Widens the radius to 10 for timer seconds of frame time, then sets it back to 2.
    /// </summary>
    private IEnumerator WaitActiveMagnet(float timer)
    {
        activeMagnet = timer;
        radiusBox = 10f;
        if (box != null)
        {
            box.radius = radiusBox;
        }

        // A new pickup stops the running coroutine and starts another, so the timer is reset
        // to the new value.
        while (activeMagnet > 0)
        {
            activeMagnet -= Time.deltaTime;
            yield return null;
        }

        radiusBox = 2f;
        if (box != null)
        {
            box.radius = radiusBox;
        }
    }

    public float timeActiveMagnet = 5f;

    /// <summary>
    /// A coroutine stopped here leaves the radius at 10, and the new one sets 10 again, so a pickup
    /// at 3 s into a 5 s magnet keeps the radius wide until 5 s after the second pickup.
    /// </summary>
    public void SetMagnetActive(float activeTime = 5f)
    {
        if (magnetRoutine != null)
        {
            StopCoroutine(magnetRoutine);
        }
        magnetRoutine = StartCoroutine(WaitActiveMagnet(activeTime));
    }

    #endregion

    #region Shield

    private float activeShield;
    private Coroutine shieldRoutine;

    /// <summary>
    /// Shows the shield and turns damage off until the countdown ends, then hides it and turns
    /// damage back on.
    /// </summary>
    private IEnumerator WaitActiveShield(float timer)
    {
        activeShield = timer;
        shieldObj.SetActive(true);
        playerH.playerCanTakeDamage = false;

        while (activeShield > 0)
        {
            activeShield -= Time.deltaTime;
            yield return null;
        }

        shieldObj.SetActive(false);
        playerH.playerCanTakeDamage = true;
    }


    /// <summary>
    /// Same restart pattern as the magnet: the stopped coroutine leaves the shield up, and the new
    /// one counts the full activeTime again.
    /// </summary>
    public override void SetShieldActive(float activeTime = 8f)
    {
        if (shieldRoutine != null)
        {
            StopCoroutine(shieldRoutine);
        }
        shieldRoutine = StartCoroutine(WaitActiveShield(activeTime));
    }

    #endregion
}
