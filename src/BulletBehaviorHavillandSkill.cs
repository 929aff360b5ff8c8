/*
 * Area skill held at the world origin for timeLife seconds. Every duration seconds it damages each
 * running enemy on screen: a Rocket loses all its HP, and others lose power. The Active coroutine
 * deactivates the object once the countdown kept in UpdateBullet reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using SkyGameKit;

public class BulletBehaviorHavillandSkill : BulletBehavior
{
    private float currentTime;
    public float timeLife = 5;
    public float duration = 1;

    protected override void OnEnable()
    {
        base.OnEnable();
        currentTime = timeLife;
        StartCoroutine(Active());
    }

    public override void UpdateBullet(float deltaTime)
    {
        base.UpdateBullet(deltaTime);

        this.transform.position = Vector3.zero;
        // The countdown only falls when UpdateBullet is called. The coroutine checks it before
        // each wait, not after, so the last damage tick can land just after timeLife.
        currentTime -= deltaTime;
    }

    IEnumerator Active()
    {
        while (currentTime > 0)
        {
            yield return new WaitForSeconds(duration);
            TakeDameEnemy();
        }
        this.gameObject.SetActive(false);
    }

    private void TakeDameEnemy()
    {
        try
        {
            int count = SgkSingleton<LevelManager>.Instance.AliveEnemy.Count;
            for (int i = 0; i < count; i++)
            {
                var enemy = SgkSingleton<LevelManager>.Instance.AliveEnemy[i] as EnemyBehavior;
                if (enemy.stateEnemy == EnemyBehavior.StateEnemy.Running)
                {
                    Vector3 pos = Camera.main.WorldToViewportPoint(SgkSingleton<LevelManager>.Instance.AliveEnemy[i].transform.position);
                    {
                        // The bounds -0.04 to 1.04 add a 4% viewport margin on each side, and z >
                        // 0 keeps only positions in front of the camera.
                        if (pos.x > -0.04f && pos.x < 1.04f && pos.y > -0.04f && pos.y < 1.04f && pos.z > 0)
                        {
                            if (enemy.id.Equals("Rocket"))
                            {
                                enemy.CurrentHP -= enemy.CurrentHP;
                            }
                            else
                            {
                                enemy.CurrentHP -= power;
                            }
                        }
                    }
                }
            }
        }
        catch (System.ArgumentOutOfRangeException) { return; }

    }

}
