/*
 * Bullet that ignores collisions for 0.35 seconds after each enable. When it then hits an
 * Enemy-tagged collider, it starts its shot controller and explodes 0.005 seconds later.
 */
using System.Collections;
using UnityEngine;

public class BulletDeviceBouncingShot : BulletBehavior
{
	public UbhShotCtrl ubhShotCtrl;

	public BoxCollider2D box;

	protected override void OnEnable()
	{
		base.OnEnable();
		StartCoroutine(ActiveBullet());
	}

	private IEnumerator ActiveBullet()
	{
		box.enabled = false;
		yield return new WaitForSeconds(0.35f);
		box.enabled = true;
	}

	protected override void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Enemy"))
		{
			ubhShotCtrl.StartShotRoutine();
			StartCoroutine(Wait());
		}
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.005f);
		Explosion();
	}
}
