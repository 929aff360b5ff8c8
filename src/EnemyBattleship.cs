/*
 * A battleship enemy whose actions toggle its render, trigger and burn child objects, enable or
 * pause a wave manager, and route death through the parent spawner it shares with sibling ships.
 * Die works in two modes, chosen by sendEnemyToParentManager: it either hands removal to the
 * parent spawner or runs the base death. The group-kill actions clear that flag on every ship the
 * parent lists so each one dies directly.
 */
using SkyGameKit;
using Sirenix.OdinInspector;
using UnityEngine;

public class EnemyBattleship : EnemyBehavior
{
    public GameObject burnObject;
    public GameObject renderObject;
    public GameObject triggerArea;
    /// <summary>
    /// When true, Die reports to the parent spawner instead of dying; when false, Die runs the base
    /// death and then sets it back to true.
    /// </summary>
    [HideInInspector] public bool sendEnemyToParentManager;

    [EnemyAction]
    public void StopPointWave(WaveManager pointWave)
    {
        pointWave.enabled = false;
    }

    [EnemyAction]
    public void ResumePointWave(WaveManager pointWave)
    {
        pointWave.enabled = true;
    }

    [EnemyAction]
    public void StateRenderObject(bool state)
    {
        renderObject.SetActive(state);
    }

    [EnemyAction]
    public void StateTriggerAreaObject(bool state)
    {
        triggerArea.SetActive(state);
    }

    [EnemyAction]
    public void StateBurnObject(bool state)
    {
        burnObject.SetActive(state);
    }

    [EnemyAction]
    public void LookAtToPlayer()
    {
        // If no LockOnTarget is attached, the call does nothing.
        LockOnTarget look = GetComponent<LockOnTarget>();
        if (look != null)
        {
            look.FindTarget();
        }
    }



    [EnemyAction]
    public void ActiveBattleShip()
    {
        parentSpawnByPosition.ActiveTurnParentSpawnByPosition();
    }


    [EnemyAction]
    public void DeadBattleshipParentByPlayer()
    {
        // Clearing the flag first makes Die run the base death rather than report back to the
        // parent; the foreach cast throws if an element is not an EnemyBattleship.
        foreach (EnemyBattleship battleship in parentSpawnByPosition.listEnemyBehaviorDeads)
        {
            battleship.sendEnemyToParentManager = false;
            battleship.Die(EnemyKilledBy.Player);
        }

        foreach (EnemyBattleship battleship in parentSpawnByPosition.listEnemyBehaviors)
        {
            battleship.sendEnemyToParentManager = false;
            battleship.Die(EnemyKilledBy.Player);
        }
    }

    [EnemyAction, Button()]
    public void DeadBattleshipParentByDeadZone()
    {
        // Same as the player version, but each ship dies with DeadZone as its cause.
        foreach (EnemyBattleship battleship in parentSpawnByPosition.listEnemyBehaviorDeads)
        {
            battleship.sendEnemyToParentManager = false;
            battleship.Die(EnemyKilledBy.DeadZone);
        }

        foreach (EnemyBattleship battleship in parentSpawnByPosition.listEnemyBehaviors)
        {
            battleship.sendEnemyToParentManager = false;
            battleship.Die(EnemyKilledBy.DeadZone);
        }
    }
    
    [Button()]
    void ForceDieTestUnit()
    {
        parentSpawnByPosition.SendRemoveEnemyToParent(this);
    }

    public override void Restart()
    {
        base.Restart();
        // Each restart re-arms the parent-reporting route.
        sendEnemyToParentManager = true;
    }

    public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
    {
        // In the default mode the parent spawner handles removal and this ship does not run base
        // death here.
        if (sendEnemyToParentManager)
        {
            parentSpawnByPosition.SendRemoveEnemyToParent(this);
        }
        else
        {
            base.Die(type);
            // Re-armed after dying, so the next Die goes to the parent again unless the flag is
            // cleared first.
            sendEnemyToParentManager = true;
        }
    }
}
