/*
 * Boss dragon actions driven from enemy scripts: delayed Spine and Animator plays, pointing every
 * LockOnTarget at a target, and spawning an effect parented to the boss. PlayMocLeft and
 * PlayMocRight each start a loop that replays "open idle" every timeLoop seconds and clears each
 * target transform, until the object goes inactive or StopMoc clears the shared check flag.
 * DieBoss sets a static flag that BossDragonChild.Despawn reads, and DieCustom1/2 invoke
 * BossDragonChild's static path-change actions.
 */
using SkyGameKit;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class BossDragon : EnemyParent
{
    public static bool dieBoss = false;

	public SkeletonAnimation skeletonDragon;
	public Animator animGunDragon;
    public LockOnTarget[] lockOnTarget;
    public Animator animMocDragonMocLeft;
    public Animator animMocDragonMocRight;
    string shoot = "open idle";
    /// <summary>
    /// Only StopMoc changes this, so after it runs any new PlayMoc loop on this instance ends
    /// before its first play.
    /// </summary>
    bool check = true;


    [EnemyAction]
	public void PlaySkeletonAnimationDragon(float timeDelay, string NameAnimation)
	{
		this.Delay(timeDelay, () =>
		{
			skeletonDragon.AnimationName = NameAnimation;
		});
	}

	[EnemyAction]
	public void PlayAnimGunDragon(string nameAnimation)
	{
		animGunDragon.Play(nameAnimation);
	}

    [EnemyAction]
    public void LookAtPlayer()
    {
        if (lockOnTarget != null)
            for (int i = 0; i < lockOnTarget.Length; i++)
            {
				lockOnTarget[i].FindTarget();
            }
    }

	[EnemyAction]
    public void DieBoss()
	{
		dieBoss = true;
	}

	[EnemyAction]
	public void PlayMocLeft(float timeLoop)
	{
        StartCoroutine(WaitMoc(animMocDragonMocLeft, timeLoop));
    }

	[EnemyAction]
	public void PlayMocRight(float timeLoop)
	{
        StartCoroutine(WaitMoc(animMocDragonMocRight, timeLoop));
    }

    IEnumerator WaitMoc(Animator animMoc, float timeLoop)
    {
        while (gameObject.activeInHierarchy && check)
        {
            animMoc.Play(shoot);
            if (lockOnTarget != null)
                for (int i = 0; i < lockOnTarget.Length; i++)
                {
                    lockOnTarget[i].m_targetTransform = null;
                }
            yield return new WaitForSeconds(timeLoop);

        } 
    }

    [EnemyAction]
    public void StopMoc()
    {
        check = false;
    }

    [EnemyAction]
	public void SpawnExplose(float delay, GameObject explose)
    {
        this.Delay(delay, () =>
        {
            var fx = Fu.SpawnExplosion(explose, transform.position, Quaternion.identity);
            fx.SetParent(transform);
        });
    }

    [EnemyAction]
    public void DieCustom1()
    {
        // Invoking this runs ChangePath2 on every enabled BossDragonChild, since each one
        // subscribes in OnEnable.
        if (BossDragonChild.changeMovePath2 != null)
        {
            BossDragonChild.changeMovePath2();
        }
    }

    [EnemyAction]
    public void DieCustom2()
    {
        if (BossDragonChild.changeMovePath3 != null)
        {
            BossDragonChild.changeMovePath3();
        }
    }
}
