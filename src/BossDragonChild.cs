/*
 * Dragon part that follows spline paths and reacts to the boss through static actions. Each
 * enabled instance adds ChangePath2/ChangePath3 in OnEnable and removes them in OnDisable, so
 * BossDragon.DieCustom1/2 reach every active part, which then raises MovePath2/MovePath3. Despawn
 * returns the part to "EnemyPool" only after BossDragon.DieBoss has set the static flag.
 * PoolPathAndMove spawns a path copy from "PathPool" and hands it to the spline mover.
 */
using System;
using PathologicalGames;
using SkyGameKit;
using SWS;
using UnityEngine;

public class BossDragonChild : EnemyEx
{
    public GameObject warning;
    Transform Warn;

    public EnemyEvent MovePath2;
    public EnemyEvent MovePath3;

    /// <summary>
    /// These start as empty lambdas, so invoking them never hits a null delegate even when no part
    /// is enabled.
    /// </summary>
    public static Action changeMovePath2 = () => { };
    public static Action changeMovePath3 = () => { };

    private bool dieCustom2;
    private bool dieCustom3;

    public PathManager path2;
    public PathManager path3;

    private void OnEnable()
    {
        changeMovePath2 += ChangePath2;
        changeMovePath3 += ChangePath3;

    }

    private void OnDisable()
    {
        changeMovePath2 -= ChangePath2;
        changeMovePath3 -= ChangePath3;
    }


    public void ChangePath2()
    {
        if (MovePath2 != null)
            MovePath2();
        dieCustom2 = true;
    }

    public void ChangePath3()
    {
        if (MovePath3 != null)
            MovePath3();
        dieCustom3 = true;
    }

    [EnemyAction]
	public void SetPosTurn(Transform turn, Vector3 pos)
	{
		turn.position = pos;
	}

	[EnemyAction]
	public void ActiveWarning(int angle, Vector3 pos)
	{
		this.Delay(1f, () =>
		{
			Warn = Fu.SpawnExplosion(warning, pos, Quaternion.identity);
			
			Warn.Rotate(0,0,angle, Space.Self);
		});
	}

    [EnemyAction]
    public void Despawn()
    {
        if(BossDragon.dieBoss)
        {
            // The first part to despawn clears the flag, so with several parts only one of them
            // uses up each DieBoss call.
            BossDragon.dieBoss = false;
            m_splineMove.Stop();
            if (PoolManager.Pools["EnemyPool"].IsSpawned(this.transform))
            {
                PoolManager.Pools["EnemyPool"].Despawn(this.transform);
            }
        }
    }

    public override void PoolPathAndMove(PathManager path, int startPoint = 0)
    {
        newPathTransform = PoolManager.Pools["PathPool"].Spawn(path.transform, path.transform.position, path.transform.rotation);

        BezierPathManager newPathBezier = newPathTransform.GetComponent<BezierPathManager>();

        if(newPathBezier != null)
        {
            newPathBezier.CalculatePath();
            m_splineMove.startPoint = 0;
            m_splineMove.SetPath(newPathBezier);
        }
        else
        {
            PathManager newPath = newPathTransform.GetComponent<PathManager>();
            m_splineMove.startPoint = 0;
            m_splineMove.SetPath(newPath);
        }
    }
}
