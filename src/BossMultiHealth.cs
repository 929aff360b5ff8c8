/*
 * Sea-port boss with two health phases. The first time HP reaches zero the setter increments count
 * and raises CheckHetHp instead of dying. ActiveGun2 then refills current and start HP from Hp2,
 * which Restart reads from the enemy HP data for the current chapter and difficulty, hides gun1
 * and spawns the wing effect. Only a second fall to zero, with count above zero, kills the boss,
 * drops money and adds one aircraft kill. OnEnable restores gun1 and resets count.
 */
using UnityEngine;
using MoreMountains.Tools;
using SkyGameKit;

public class BossMultiHealth : BossSeaPort
{
	[EnemyEventCustom(displayName = "Sự kiện dùng để Check Hết Hp")]
	public EnemyEvent CheckHetHp;

	long Hp2;

	public override long CurrentHP
	{
		get { return _currentHP; }
		set
		{
			_currentHP = value;
			if (State != EnemyState.Pooled)
			{
				if (_currentHP <= 0)
				{
					if (BarHp != null) BarHp.SetActive(false);
					if(count > 0)
					{
						Die(EnemyKilledBy.Player);
						DropMoney();

                        PersistentSingleton<GameStatistic>.Instance.enemyAircraftKilledNumber += 1;
					}
                    else
                    {
						count++;
						if (CheckHetHp == null)
							return;
						CheckHetHp();
					}
				}
				else
				{
					if (ProgessHp != null)
					{
						// Scales the bar's x by the remaining fraction of startHP, for example 250
						// of 1000 HP gives 0.25.
						ProgessHp.transform.localScale = new Vector3((float)CurrentHP / startHP, ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);
					}
                    if (BarHp != null) BarHp.SetActive(true);
                }
			}
		}
	}

	public GameObject gun1;

	public Animator animGun2;

	public GameObject exploseWing;

	public Transform point;

	[SkyGameKit.EnemyAction]
	public void ActiveGun2()
	{
		CurrentHP = Hp2;
		startHP = Hp2;
		gun1.SetActive(false);
		if (exploseWing != null)
		{
			Fu.SpawnExplosion(exploseWing, point.position, Quaternion.identity);
		}
	}

	[SkyGameKit.EnemyAction]
	public void PlayAnimGun2(string nameAnimation)
	{
		animGun2.Play(nameAnimation);
	}

	void OnEnable()
	{
		gun1.SetActive(true);
		count = 0;
	}

	private int count;

	public override void Restart()
	{
		base.Restart();
		Hp2 = EnemyInfoWrapper.GetEnemyHP(powerEnemyEditor.IDEnemyChapter, Singleton<CampainLevelManager>.Instance.CurrentChapter + 1, 1, Singleton<CampainLevelManager>.Instance.CurrentDifficult);
	}
}
