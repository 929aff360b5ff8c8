/*
 * Sea-port boss actions: two per-frame patrols built on UniRx EveryUpdate, one horizontal and one
 * vertical. Each one flips the shared directV flag when the boss passes a bound and stops once HP
 * is zero or the object goes inactive. A warning object is shown for 2.3 seconds and is also
 * hidden on disable.
 */
using System;
using PathologicalGames;
using SkyGameKit;
using UniRx;
using UnityEngine;

public class BossSeaPort : EnemyParent
{

	public GameObject warning;

    public bool directV = true;

    [EnemyAction]
    public void MoveBackForth(Vector2 pointRight, Vector2 pointLeft, float speed)
    {
        Observable.EveryUpdate().TakeWhile(x =>
        {
            bool active = true;
            return CurrentHP > 0 && gameObject.activeInHierarchy == active;
        }).Subscribe(x =>
        {
            // The direction flips only after a bound is crossed, so the boss overshoots by up to
            // one frame's step before turning back.
            if (transform.position.x > pointRight.x || transform.position.x < pointLeft.x)
                directV = !directV;
            transform.position += (directV ? 1 : -1) * Vector3.right * speed * Time.deltaTime;
        }).AddTo(this);
    }

    [EnemyAction]
    public void MoveTopDown(Vector2 pointTop, Vector2 pointDown, float speed)
    {
        Observable.EveryUpdate().TakeWhile(x =>
        {
            bool active = true;
            return CurrentHP > 0 && gameObject.activeInHierarchy == active;
        }).Subscribe(x =>
        {
            if (transform.position.y > pointTop.y || transform.position.y < pointDown.y)
                directV = !directV;
            transform.position += (directV ? 1 : -1) * Vector3.up * speed * Time.deltaTime;
        }).AddTo(this);
    }

    [EnemyAction]
	public void ActiveWarning()
	{
		if (warning != null)
		{
            warning.SetActive(true);
			if (warning.activeInHierarchy)
			{
				this.Delay(2.3f, () =>
				{
					warning.SetActive(false);
				});
			}
		}
	}

	void OnDisable()
	{
		if(warning != null)
		warning.SetActive(false);
	}
}
