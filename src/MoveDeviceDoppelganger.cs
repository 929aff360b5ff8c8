/*
 * Plays the copy aircraft's entry when it is enabled: it rises in two short tweens while scaling
 * up and back down. It then spawns a random path from "PathPool" and hands it to the spline mover.
 * kill always holds the most recently created tween, and OnDisable kills that tween and every
 * other tween on the transform.
 */
using UnityEngine;
using DG.Tweening;
using SWS;
using MoreMountains.Tools;
using UbhUtils;
using PathologicalGames;
using SkyGameKit;

public class MoveDeviceDoppelganger : MonoBehaviour
{
    private Tween kill;
    public splineMove _splineMove;
    public PathManager[] path;
    protected Transform newPathTransform;
    private int numberRandom;

    private void OnEnable()
    {
        // The path is chosen once per enable, before the entry starts.
        numberRandom = Random.Range(0, path.Length);
        kill.ForceInit();
        transform.SetPosition(0, -11);
        // The entry rises 4.5 units in 0.5 s after an instant scale to 1.5. It then rises 1 more
        // unit in 0.5 s while scaling back to 1, so the total is 5.5 units in 1 s.
        kill = transform.DOMoveY(4.5f, 0.5f).SetRelative(true)
        .SetEase(Ease.Linear)
        .OnStart(() =>
        {
            kill = transform.DOScale(1.5f, 0f);
        })
        .OnComplete(() => 
        {
            kill = transform.DOMoveY(1f, 0.5f).SetRelative(true)
            .SetEase(Ease.Linear).OnStart(() =>
            {
                kill = transform.DOScale(1f, 0.5f);
            })
            .OnComplete(() => 
            {    
                // The path is spawned at the aircraft's current position with the prefab's
                // rotation, so the route starts where the entry ended.
                newPathTransform = PoolManager.Pools["PathPool"].Spawn(path[numberRandom].transform, transform.position, path[numberRandom].transform.rotation);    
                BezierPathManager bezier = newPathTransform.GetComponent<BezierPathManager>();
                if(bezier != null)
                {
                    // Bezier paths have their points calculated before they are assigned. Plain
                    // paths are assigned as they are.
                    bezier.CalculatePath();
                    _splineMove.SetPath(bezier);
                }
                else 
                {
                    PathManager path = newPathTransform.GetComponent<PathManager>();
                     _splineMove.SetPath(path);
                }
                    
            });
        });
    }

     public void KillTween()
    {
        if (kill != null)
        {
            kill.Kill();
        }
    }
    private void OnDisable()
    {
        KillTween();
        // DOKill also stops tweens on this transform that kill no longer points to, such as a
        // tween replaced in an OnStart callback.
        transform.DOKill();
    }

   
}
