/*
 * Fires a lightning skill at enemies. Shot pairs each tracker light with the enemy at the same
 * index in LevelManager.Instance.AliveEnemy. For each enemy that is running, on screen, tagged
 * Enemy and not a Rocket or Trap_Bomb, it aims the bolt, triggers it for duration seconds and
 * subtracts takeDameEnemy from the enemy's HP. The damage is dameRank3 from a PlayerShotManager,
 * read either in Start or just after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DigitalRuby.ThunderAndLightning;
using Sirenix.OdinInspector;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LingtningControl : MonoBehaviour
{
    public LightningBoltTransformTrackerScript[] trackerLights;
    public int takeDameEnemy = 1000;
    public float duration = 1f;
    public PlayerStats playerStats;
    public PlayerShotManager playerShotManager;
    // Start is called before the first frame update
    void Start()
    {
        SetDame();
    }

    void SetDame()
    {
        if (playerShotManager == null)
        {
            // With no playerShotManager assigned, the value is read from the PlayerShotManager on
            // playerStats' object.
            takeDameEnemy = playerStats.gameObject.GetComponent<PlayerShotManager>().dameRank3;
        }
        else
        {
            // With one assigned, the value is read after 0.01 s; until then takeDameEnemy keeps
            // its inspector value.
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.01f);
        takeDameEnemy = playerShotManager.dameRank3;
    }

    [Button]
    public void Shot()
    {
        // Lights and enemies are paired by index and never re-matched. With 3 lights and 5
        // enemies, only enemies 0 to 2 can be hit. With 5 lights and 2 enemies, lights 2 to 4 stay
        // idle, and a light whose enemy fails the filters also stays idle.
        for (var i = 0; i < trackerLights.Length; i++)
        {
            var index = i;
            if (LevelManager.Instance.AliveEnemy.Count > 0 && index < LevelManager.Instance.AliveEnemy.Count)
            {
                var enemy = LevelManager.Instance.AliveEnemy[index] as EnemyBehavior;
                if (enemy.stateEnemy == EnemyBehavior.StateEnemy.Running
                    && enemy.id != "Rocket"
                    && enemy.id != "Trap_Bomb"
                    && enemy.gameObject.CompareTag("Enemy"))
                {
                    Vector3 objPositionInScreen = Camera.main.WorldToViewportPoint(enemy.transform.position);
                    // The visible area is widened by 0.04 of the viewport on each side, and z > 0
                    // keeps only points in front of the camera.
                    if (objPositionInScreen.x > -0.04 && objPositionInScreen.x < 1.04f && objPositionInScreen.y > -0.04 && objPositionInScreen.y < 1.04f && objPositionInScreen.z > 0)
                    {
                        trackerLights[index].EndTarget = enemy.transform;
                        trackerLights[index].LightningScript.Trigger(duration);
                        // HP is reduced through the CurrentHP property, so any logic in the
                        // enemy's setter runs.
                        enemy.CurrentHP -= takeDameEnemy;
                    }
                }
            }
        }
    }

    [Button]
    public void Shot2()
    {
        // Shot2 logs an error on every call.
        Debug.LogError("Shot2");
        for (var i = 0; i < trackerLights.Length; i++)
        {
            var index = i;
            if (LevelManager.Instance.AliveEnemy.Count > 0 && index < LevelManager.Instance.AliveEnemy.Count)
            {
                var enemy = LevelManager.Instance.AliveEnemy[index] as EnemyBehavior;
                // Shot2 excludes enemies by object name instead of id, does not check the Enemy
                // tag, and does not skip Trap_Bomb.
                if (enemy.stateEnemy == EnemyBehavior.StateEnemy.Running && !enemy.gameObject.name.Contains("Rocket"))
                {
                    Vector3 objPositionInScreen = Camera.main.WorldToViewportPoint(enemy.transform.position);
                    if (objPositionInScreen.x > -0.04 && objPositionInScreen.x < 1.04f && objPositionInScreen.y > -0.04 && objPositionInScreen.y < 1.04f && objPositionInScreen.z > 0)
                    {
                        trackerLights[index].EndTarget = enemy.transform;
                        trackerLights[index].LightningScript.Trigger(duration);
                        if (enemy.id.Equals("Rocket"))
                        {
                            // This branch is reached only by an enemy whose id is Rocket but whose
                            // object name lacks Rocket; its HP drops to zero.
                            enemy.CurrentHP -= enemy.CurrentHP;
                        }
                        else
                        {
                            enemy.CurrentHP -= takeDameEnemy;
                        }
                    }
                }
            }
        }
    }

    public void SoundShoot()
    {
        MasterAudio.PlaySound("Sfx_Lighting");
    }
}
