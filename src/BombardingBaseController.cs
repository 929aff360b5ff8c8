/*
 * Runs one ground target in the bombarding mode. When an object tagged Player enters its trigger,
 * it asks BombardingController to start counting on its targetPos, widens the trigger, plays a
 * lock-on Spine animation and watches that player's health. Leaving the trigger, the player's HP
 * reaching zero, or scrolling below the screen undoes the lock. BombardingController's
 * OnFinishDestroy event, matched by targetPos, destroys the base. Destruction disables the
 * collider, which makes later exits be ignored and keeps Despawn from counting the base a second
 * time. After timeExplosion seconds it swaps the sprite for the destroyed prefab.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class BombardingBaseController : MonoBehaviour
{
    [SerializeField] CircleCollider2D colliderBase;
    [SerializeField] Transform targetPos;
    [SerializeField] SkeletonAnimation effectWhenLockingTarget;
    [SerializeField] SpriteRenderer img;
    [SerializeField] GameObject destroyedBase;
    [SerializeField] PlayerHealth currentPlayerHealth;

    public BombardingBaseType baseType;

    [SerializeField]
    private float normalRadius = 1f;

    /// <summary>
    /// Trigger radius while a player is locked on. It is larger than normalRadius (1.7 against 1),
    /// so a small move near the edge does not fire OnTriggerExit2D right after entering.
    /// </summary>
    [SerializeField]
    private float connectingRadius = 1.7f;

    /// <summary>
    /// Delay in seconds before the intact sprite is hidden and the destroyed prefab appears under
    /// this object.
    /// </summary>
    private float timeExplosion = 1.7f;
    private float posYLimit;
    private string nameOfAnimationStart = "start";

    public enum BombardingBaseType
    {
        Base_1,
        Base_2,
        Base_3
    }

    private void Awake() 
    {
        BombardingController.Instance.OnFinishDestroy += OnFinishDestroy;
        // World Y of the bottom edge of the screen for the main camera, less 5 units, so a base is
        // despawned only after it has gone past that edge by those 5 units.
        posYLimit = Camera.main.ScreenToWorldPoint(Vector3.zero).y - 5;
    }
    
    void OnEnable()
    {
        colliderBase.enabled = true;
        BombardingController.Instance.CheckShowTutorial(targetPos);
    }

    void Update()
    {
        if (transform.position.y < posYLimit)
        {
            Despawn();
        }
    }

    void OnFinishDestroy(Transform current)
    {
        // The event reaches every subscribed base, so only the one whose targetPos was being
        // counted reacts.
        if (current == targetPos)
        {
            FinishDestroy();
            // The enum value plus one is added: Base_1 adds 1, Base_2 adds 2, Base_3 adds 3.
            BombardingLevelManager.Instance.PlusDestroyedBaseNumber((int) baseType + 1);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            BombardingController.Instance.StartCounting(collision.transform, targetPos);
            colliderBase.radius = connectingRadius;
            effectWhenLockingTarget.gameObject.SetActive(true);
            effectWhenLockingTarget.AnimationState.SetAnimation(0, nameOfAnimationStart, false);
            AddEventPlayerHealth(collision);
        }
    }
    
    void AddEventPlayerHealth(Collider2D collision)
    {
        currentPlayerHealth = collision.GetComponent<PlayerHealth>();
        if (currentPlayerHealth != null)
        {
            currentPlayerHealth.onCurrentHPChange += OnPlayerHpChange;
        }
    }

    void OnPlayerHpChange(int currentHp)
    {
        // Any HP change triggers a re-check, but only a missing health component or HP at or below
        // zero releases the lock. The subscription itself stays until exit or despawn.
        if (currentPlayerHealth == null || currentPlayerHealth.CurrentHP <= 0)
        {
            BombardingController.Instance.StopCounting();
            if (colliderBase != null)
            {
                colliderBase.radius = normalRadius;
            }

            if (effectWhenLockingTarget != null)
            {
                effectWhenLockingTarget.gameObject.SetActive(false);
            }
        }
    }

    void RemoveEventPlayerHealth()
    {
        if (currentPlayerHealth != null)
        {
            currentPlayerHealth.onCurrentHPChange -= OnPlayerHpChange;
            currentPlayerHealth = null;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Skipped once FinishDestroy has disabled the collider, since that already stopped
        // counting and removed the health subscription.
        if (!colliderBase.enabled)
            return;
        if (collision.gameObject.CompareTag("Player"))
        {
            BombardingController.Instance.StopCounting();
            colliderBase.radius = normalRadius;
            effectWhenLockingTarget.gameObject.SetActive(false);
            RemoveEventPlayerHealth();
        }
    }

    public void Despawn()
    {
        colliderBase.radius = normalRadius;
        effectWhenLockingTarget.gameObject.SetActive(false);
        // An enabled collider means the base was not destroyed, so it is counted here.
        // FinishDestroy already counted destroyed bases.
        if (colliderBase.enabled)
        {
            BombardingController.Instance.DestroyOneBase();
        }
        RemoveEventPlayerHealth();
        BombardingController.Instance.Despawn(this);
    }

    void FinishDestroy()
    {
        BombardingController.Instance.StopCounting();
        BombardingController.Instance.DestroyOneBase();
        colliderBase.enabled = false;
        RemoveEventPlayerHealth();
        StartCoroutine(CoroutineTurnOffEffect());
        StartCoroutine(ChangeSpriteState());
    }

    private IEnumerator ChangeSpriteState()
    {
        yield return new WaitForSeconds(timeExplosion);
        img.enabled = false;
        GameObject t = Instantiate(destroyedBase, transform);
        t.transform.localPosition = Vector3.zero;
    }

    private IEnumerator CoroutineTurnOffEffect()
    {
        yield return new WaitForSeconds(.5f);
        effectWhenLockingTarget.gameObject.SetActive(false);
    }
}
