/*
 * Support plane that follows its spline each time it is enabled. On Start it sets the bullet
 * damage of all its shots from the aircraft's upgrade data. Level and rank come from the active
 * scene name: play scenes use the owned aircraft's values, TryEquipment scenes use the trial
 * values, and Introduce scenes use fixed ones. Despawn puts the plane back at its spawn position
 * and returns it to ExplosionPool at the end of the frame.
 */
using MoreMountains.Tools;
using PathologicalGames;
using SkyGameKit;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaneSupportP51 : MonoBehaviour
{
    public SWS.splineMove splineMove;

    public AircraftKind kind;
    [SerializeField]
    private int hittingSkillDamage;
    private AircraftInfo aircraftInfo;
    private int  rankOfAircraft;

    public Vector3 startPos;
    public UbhShotCtrl[] ubhShotCtrls;

    public Animator anim;

    void OnEnable()
    {
        // Records where the plane was enabled so that Despawn can put it back there before it is
        // pooled.
        startPos = transform.position;
        splineMove.moveToPath = true;
        splineMove.StartMove();
    }

	private void Start()
	{
        SetPlayerStats();
    }

    private void SetPlayerStats()
    {
        aircraftInfo = AircraftHandler.Instance.GetAircraftInfo(kind);
        int level = 0;
        string nameScene = SceneManager.GetActiveScene().name;
        // Substring matches are tried in order; a scene that matches none keeps level 0 and leaves
        // the rank at its current value.
        if (nameScene.Contains("Level") || nameScene.Contains("Bombarding") || nameScene.Contains("Protect"))
        {
            level = aircraftInfo.GetLevel();
            rankOfAircraft = aircraftInfo.GetRank();
        }
        else if(nameScene.Contains("TryEquipment"))
        {
            level = aircraftInfo.GetLevelTry();
            rankOfAircraft = aircraftInfo.GetRankTry();
        }
        else if (nameScene.Contains("Introduce"))
        {
            // Introduce scenes use level 22 and rank 3 without reading the aircraft's saved data.
            level = 22;
            rankOfAircraft = 3;
        }

        hittingSkillDamage = AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(kind, level).skillDamage;

        for (int i = 0; i < ubhShotCtrls.Length; i++)
        {
            for (int j = 0, size = ubhShotCtrls[i].m_shotList.Count; j < size; j++)
            {
                // Every shot of every controller gets the same damage. Start runs once per
                // instance, so a pooled plane keeps this value across later reuses.
                ubhShotCtrls[i].m_shotList[j].m_shotObj.m_bullet_damage = hittingSkillDamage;
            }
        }
    }

    public void Despawn()
    {
        transform.position = startPos;
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // Waiting until the end of the frame lets the position reset apply first; the IsSpawned
        // check skips the despawn if the pool no longer counts this transform as spawned.
        yield return new WaitForEndOfFrame();
        if (PoolManager.Pools["ExplosionPool"].IsSpawned(transform))
            PoolManager.Pools["ExplosionPool"].Despawn(transform);
    }

    public void PlayAnimation(string nameAnimation)
    {
        anim.Play(nameAnimation);
    }

}
