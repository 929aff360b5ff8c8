/*
 * Tank enemy whose CurrentHP setter handles death and the health bar. At zero or below it hides
 * the bar, spawns the burn effect, dies, counts a tank kill, and drops money and rings as
 * GameStatistic flags allow. Above zero it shows the bar scaled to the remaining fraction.
 * EnemyAction methods drive the wheel animation and gun angle.
 */
using DarkTonic.MasterAudio;
using SkyGameKit;
using UniRx;
using UnityEngine;
using PathologicalGames;

public class Tank : EnemyEx
{
	private const string Idle = "TankIdle";

	private const string Run = "Run";

	private Vector2 lasPosTank;

	public GameObject BurnObject;

	public override long CurrentHP
	{
		get
		{
			return _currentHP;
		}
		set
		{
			_currentHP = value;
			// Once the state is Killed, a write still stores the value but triggers nothing else.
			if (State == EnemyState.Killed)
			{
				return;
			}
			if (_currentHP <= 0)
			{
				if (BarHp != null)
				{
					BarHp.SetActive(false);
				}
				if (BurnObject != null)
				{
					Fu.SpawnExplosion(BurnObject, base.transform.position, base.transform.rotation);
				}
				Die();
				PersistentSingleton<GameStatistic>.Instance.enemyTankKilledNumber++;
				if (!PersistentSingleton<GameStatistic>.Instance.isStopDropMoney)
				{
					DropMoney();
				}
				if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
				{
					DropRing();
				}
			}
			else
			{
				if (ProgessHp != null)
				{
					// The bar's x scale is the remaining fraction. For example, 30 of 120 HP gives
					// 0.25.
					ProgessHp.transform.localScale = new Vector3((float)CurrentHP / (float)startHP, ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);
				}
				if (BarHp != null)
				{
					BarHp.SetActive(true);
				}
			}
		}
	}

	[EnemyAction]
	public void SetAnimationWheel()
	{
		// Every frame while HP is above zero and the object is active, this plays Run if x changed
		// since the last frame and TankIdle otherwise. The subscription is disposed together with
		// this component.
		Observable.TakeWhile(Observable.EveryUpdate(), (long x) => CurrentHP > 0 && base.gameObject.activeInHierarchy).Subscribe(delegate
		{
			if ((double)(base.transform.position.x - lasPosTank.x) != 0.0)
			{
				anim.Play("Run");
			}
			else
			{
				anim.Play("TankIdle");
			}
			lasPosTank = base.transform.position;
		}).AddTo(this);
	}

	[EnemyAction]
	public void SetAngleGun(int angle)
	{
		// This replaces the whole rotation with angle degrees about the z axis.
		base.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}

	public void PlaySoundShootPhaoCaoXa()
	{
		MasterAudio.PlaySound("Sfx_PhaoCaoXa", 1f, null, 0f, null, null, false, false);
	}
}
