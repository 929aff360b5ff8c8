/*
 * Moves a pickup that is spawned for combat events, replacing the movement of Money. When
 * isMoveToPlayer is set and a target exists, it flies straight at the target. Otherwise it moves
 * down for timeDelay seconds after tempTime and then moves along up scaled by speedDown.
 */
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;
using DG.Tweening;
using DNA.CameraShake;
using MoreMountains.NiceVibrations;
using SkyGameKit;
using Sirenix.OdinInspector;

public class ItemCombatEvent : Money
{
    protected override void Update()
    {
        float dt = Time.deltaTime;
        if (isMoveToPlayer && target != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, hitPlayerSpeed * dt);
        }
        else
        {
            if (Time.time - tempTime < timeDelay)
            {
                transform.position += Vector3.down * dt.Custom(curve) * normalSpeed;
            }
            else
            {
                transform.position += Vector3.up * dt.Custom(curve) * speedDown;
            }
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {

    }

    protected override void OnTriggerExit2D(Collider2D collision)
    {
        // The item despawns only when it leaves the DeadZone trigger.
        if (collision.CompareTag("DeadZone"))
        {
            Despawn();
        }
    }

}
