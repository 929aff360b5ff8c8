using PathologicalGames;
using UnityEngine;
using SkyGameKit;

/// <summary>
/// Base behaviour for pickup items: they drift down each frame and are marked to move toward the
/// player while inside an "ItemCheck" trigger. They return to "ItemPool" when they leave a
/// "DeadZone" trigger.
/// </summary>
public class ItemInGame : MonoBehaviour
{
    public GameStatistic.ItemKind kind;
    public ItemInGame itemInGame;

    public int value;

    [HideInInspector]
    public bool isMoveToPlayer;
    public float normalSpeed;
    public float hitPlayerSpeed;

    private Transform playerTransform;

    protected virtual void OnEnable()
    {
        // Pooled items are reused, so the follow flag is cleared on every enable.
        isMoveToPlayer = false;
    }

    public virtual void Despawn()
    {
        if (PoolManager.Pools["ItemPool"].IsSpawned(transform))
        {
            PoolManager.Pools["ItemPool"].Despawn(transform);
        }
    }

    protected virtual void Update()
    {
        // The item moves normalSpeed units each frame, scaled by timeScale, so it stands still
        // while the game is paused with timeScale 0.
        transform.Translate(Vector3.down * normalSpeed * Time.timeScale);
    }

    public void OnInBlackHole(Transform targetTransform) // có mặt trong vùng của nhân vật (collider blackHole)
    {
        playerTransform = targetTransform;
        isMoveToPlayer = true;
    }

    public void OnOutPlayer() // ra khỏi vùng của nhân vật
    {
        playerTransform = null;
        isMoveToPlayer = false;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("ItemCheck"))
        {
            OnInBlackHole(collision.transform);  
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.CompareTag("ItemCheck"))
        {
            OnOutPlayer();
        }
        else if (collision.CompareTag("DeadZone"))
        {
            // Despawn only returns the item if "ItemPool" spawned it.
            Despawn();
        }
    }
}
