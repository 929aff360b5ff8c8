/*
 * Runs one bouncing-shot device instance. In scenes whose name contains Level, Awake takes
 * duration and damage from the upgrade data for the device level and adds the pilot-rank bonus; in
 * scenes whose name contains CombatBossEventA, it takes both from the event sheet. Start then
 * writes that damage into every shot of every assigned controller. On each enable the object rises
 * 2 units over one second, fires all controllers for the duration, stops them, sinks back and
 * returns itself to ItemPool.
 */
using System.Collections;
using MoreMountains.Tools;
using PathologicalGames;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class BouncingShotController : MonoBehaviour
{
	public DeviceKind deviceKind;

	[SerializeField]
	private float bonusDameRatio;

	public int power;

	public UbhShotCtrl[] ubhShotCtrls;

	public float duration = 6f;

	private void Awake()
	{
		string text = SceneManager.GetActiveScene().name;
		// A scene name containing both Level and CombatBossEventA takes this first branch. Names
		// matching neither keep the inspector values.
		if (text.Contains("Level"))
		{
			duration = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).duration;
			power = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).damage;
			bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
			// The cast truncates the bonus. For example, damage 100 with ratio 0.25 gives 125,
			// while damage 10 with ratio 0.15 gives 10 + (int)1.5 = 11.
			power += (int)(power * bonusDameRatio);
		}
		else if (text.Contains("CombatBossEventA"))
		{
			duration = CombatEventDeviceInfoSheet.Get(0).duration;
			power = CombatEventDeviceInfoSheet.Get(0).damage;
		}
	}

	private void Start()
	{
		// When power is zero or below, the prefab bullet damage is left unchanged.
		if (power > 0)
		{
			UbhShotCtrl[] array = ubhShotCtrls;
			for (int i = 0; i < array.Length; i++)
			{
				UbhShotCtrl ubhShotCtrl = array[i];
				int num = ubhShotCtrl.m_shotList.Count;
				for (int j = 0; j < num; j++)
				{
					ubhShotCtrl.m_shotList[j].m_shotObj.m_bullet_damage = power;
				}
			}
		}
	}

	private void OnEnable()
	{
		// SetRelative makes 2 an offset from the current Y, not a target height. Shooting and the
		// duration timer start only after the rise completes.
		base.transform.DOMoveY(2f, 1f).SetRelative().OnComplete(delegate
		{
			for (int i = 0; i < ubhShotCtrls.Length; i++)
			{
				ubhShotCtrls[i].StartShotRoutine();
			}
			StartCoroutine(Wait());
		});
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(duration);
		for (int i = 0; i < ubhShotCtrls.Length; i++)
		{
			ubhShotCtrls[i].StopShotRoutine();
		}
		base.transform.DOMoveY(-2f, 1f).SetRelative().OnComplete(delegate
		{
			Despawn();
		});
	}

	private void Despawn()
	{
		// The IsSpawned check leaves alone any instance that ItemPool does not track.
		if (PoolManager.Pools["ItemPool"].IsSpawned(base.transform))
		{
			PoolManager.Pools["ItemPool"].Despawn(base.transform);
		}
	}

	public int GetLevel()
	{
		int result = 0;
		string text = SceneManager.GetActiveScene().name;
		if (text.Contains("Level"))
		{
			result = Singleton<DeviceHandler>.Instance.GetDeviceInfo(deviceKind).GetLevel();
		}
		else if (text.Contains("TryEquipment"))
		{
			result = Singleton<DeviceHandler>.Instance.GetDeviceInfo(deviceKind).GetLevelTry();
		}
		return result;
	}
}
