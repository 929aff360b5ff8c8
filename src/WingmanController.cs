/*
 * Makes a wingman follow targetpos each frame and plays an entry animation on every enable. When
 * the level reaches Victory, it switches off its shot controllers 2 seconds later.
 */
using System;
using DG.Tweening;
using SkyGameKit;
using UnityEngine;

[RequireComponent(typeof(WingmanShotControl))]
public class WingmanController : MonoBehaviour
{
    private Tween kill;
    private WingmanShotControl wingmanShotControl;
    public Transform targetpos;

    /// <summary>
    /// Lerp factor per frame is Time.deltaTime * wingmanSpeed, e.g. at 60 fps with speed 20 it
    /// closes about a third of the gap each frame. Vector3.Lerp clamps the factor at 1.
    /// </summary>
    [Range(10, 50)] public float wingmanSpeed = 20;

    private void OnEnable()
    {
        wingmanShotControl = this.GetComponent<WingmanShotControl>();
        Respawn();
    }

    private void OnDisable()
    {
        if (kill != null)
        {
            kill.Kill();
        }
    }

    private void Start()
    {
        SgkSingleton<LevelManager>.Instance.OnStateChange += StateLevel;
    }

    private void StateLevel()
    {
        // The delayed switch-off is scheduled only if the wingman is active when the state
        // changes.
        if (SgkSingleton<LevelManager>.Instance.State == LevelState.Victory && gameObject.activeInHierarchy)
        {
            this.Delay(2f,
                () =>
                {
                    if (wingmanShotControl.ubhShotCtrls != null)
                    {
                        for (int i = 0; i < wingmanShotControl.ubhShotCtrls.Length; i++)
                        {
                            if (wingmanShotControl.ubhShotCtrls[i] != null)
                            {
                                wingmanShotControl.ubhShotCtrls[i].gameObject.SetActive(false);
                            }
                        }
                    }
                });
        }
    }

    protected virtual void Update()
    {
        if (targetpos != null)
        {
            transform.position = Vector3.Lerp(transform.position, targetpos.position, Time.deltaTime * wingmanSpeed);
        }
    }

    /// <summary>
    /// Scales to 1.5 at once and rises 4.5 units over 0.5 s, then shrinks to 1 while rising 1 more
    /// unit over 0.5 s. kill ends up holding only the last tween started, which is the one
    /// OnDisable kills.
    /// </summary>
    public void Respawn()
    {
        kill.ForceInit();
        kill = transform.DOScale(1.5f, 0);
        kill = transform.DOMoveY(4.5f, 0.5f).SetRelative().SetEase(Ease.Linear).OnComplete(() =>
        {
            kill = transform.DOScale(1f, 0.5f);
            kill = transform.DOMoveY(1f, 0.5f).SetRelative().SetEase(Ease.Linear);
        });
    }
}
