/*
 * A coin item that pops from its spawn point, rises briefly, then falls. Once it is inside an
 * "ItemCheck" trigger it flies straight to that trigger's transform instead. Its Update replaces
 * the base drift entirely.
 */
using PathologicalGames;
using UnityEngine;
using DG.Tweening;
using SkyGameKit;

public class Money : ItemInGame
{
    float radius = 0.8f;
    float progress;
    Vector2 basestartpoint;
    Vector2 destination;
    Tween kill;
    public AnimationCurve curve;

    public float timeDelay = 0.5f;
    public float speedDown = 2.5F;
    public float tempTime;
    public Transform target;

    void OnSpawned()
    {
        progress = 0;
        tempTime = Time.time;
        basestartpoint = transform.position;
        // The coin jumps to a random point within radius 0.8 of where it was spawned. progress and
        // tempTime reset because the object is reused from a pool.
        destination = Random.insideUnitCircle * radius + basestartpoint;
        transform.position = destination;
    }

    protected override void Update()
    {
        var delta = Time.deltaTime;
        // Following needs both the flag and a stored target. Leaving the trigger clears the flag
        // but keeps target, so the coin falls again until it re-enters.
        if (isMoveToPlayer && target != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, hitPlayerSpeed * delta);
            return;
        }
        // For the first timeDelay seconds after spawning, 0.5 by default, the coin moves up at
        // normalSpeed. After that it moves down at speedDown.
        if (Time.time - tempTime < timeDelay)
        {
             transform.position += Vector3.up * delta.Custom(curve) * normalSpeed;
        }
        else
        {
            transform.position += Vector3.down * delta.Custom(curve) * speedDown;
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("ItemCheck"))
        {
            // The target is stored here because the base class keeps the player transform private
            // and Update needs it.
            target = collision.transform;
            OnInBlackHole(target);
        }
    }

    protected override void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.CompareTag("ItemCheck"))
        {
            OnOutPlayer();
        }
        else if (collision.CompareTag("DeadZone"))
        {
            Despawn();
        }
    }
}
