/*
 * Runs the bombarding mode's base lifecycle. It builds each phase's three hidden bases in a random
 * type order and supplies their spawn delays. It also runs the three-second countdown that ends
 * with a destroyed base. StartCounting draws a line to the target and starts the countdown;
 * FinishCounting then raises OnFinishDestroy and spawns an explosion, unless StopCounting cancels
 * first. Listeners such as DrawLineBombarding subscribe to the public actions, which start as
 * empty lambdas so invoking them without subscribers does nothing. IsDestroyAllBase compares
 * totalBase, raised by every Spawn, with totalBaseDestroyed, raised by every DestroyOneBase.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

public class BombardingController : Singleton<BombardingController>
{
    public System.Action<Transform, Transform> OnDrawLine = (a, b) => { };
    public System.Action OnHideLine = () => { };
    public System.Action<Transform> OnFinishDestroy = (a) => { };
    public System.Action OnBaseDestroyed = () => { };
    public System.Action<Transform> OnCouterStart = (a) => { };
    /// <summary>
    /// Holds only the most recently started countdown, which is the one StopCounting cancels.
    /// </summary>
    Coroutine coroutineCounterToDestroyBombarding;
    public Transform currentBase;

    [SerializeField] private GameObject[] bombardingBases_1;
    [SerializeField] private GameObject[] bombardingBases_2;
    [SerializeField] private GameObject[] bombardingBases_3;
    [SerializeField] private GameObject explosion;
    [SerializeField] private GameObject tutorialText;
    private Transform tut;

    private List<BombardingBaseController> listBase = new List<BombardingBaseController>();

    private float timeToDestroy = 3f;

    private int totalBase;
    private int totalBaseDestroyed;

    private bool isFirstTimeInScene = true;

    /// <summary>
    /// Every ordering of the three base types; one row is picked per phase, so each phase gets one
    /// base of each type.
    /// </summary>
    int[][] listPhaseRandom =
    {
        new int[] {1,2,3},
        new int[] {1,3,2},
        new int[] {2,1,3},
        new int[] {2,3,1},
        new int[] {3,1,2},
        new int[] {3,2,1}
    };

    float[][] timeRangeByPhase =
    {
        new float[] { 5f, 7f},
        new float[] { 11f, 15f},
        new float[] { 21f, 25f},
    };

    private void Start()
    {
        totalBase = 0;
        totalBaseDestroyed = 0;
    }

    /// <summary>
    /// Stores the target so FinishCounting knows which base the countdown ends on.
    /// </summary>
    public void StartCounting(Transform origin, Transform des)
    {
        OnDrawLine(origin, des);
        currentBase = des;
        coroutineCounterToDestroyBombarding = StartCoroutine(CoroutineCountTime());
    }

    /// <summary>
    /// Cancels the pending countdown so FinishCounting does not run, and hides the tutorial text if
    /// it is showing.
    /// </summary>
    public void StopCounting()
    {
        OnHideLine();
        if (coroutineCounterToDestroyBombarding != null)
            StopCoroutine(coroutineCounterToDestroyBombarding);

        if (tut != null && tut.gameObject.activeInHierarchy)
        {
            tut.gameObject.SetActive(false);
        }
    }

    private void FinishCounting()
    {
        OnFinishDestroy(currentBase);
        // The explosion appears one unit below the base's parent, so currentBase must have a
        // parent transform.
        Instantiate(explosion, new Vector3(currentBase.parent.position.x, currentBase.parent.position.y - 1f, currentBase.parent.position.z), Quaternion.identity);
    }

    private IEnumerator CoroutineCountTime()
    {
        yield return new WaitForSeconds(timeToDestroy);
        FinishCounting();
    }

    /// <summary>
    /// Destroys the parent object, removing the whole base prefab, since the base controller sits
    /// on a child.
    /// </summary>
    public void Despawn(BombardingBaseController obj)
    {
        Destroy(obj.transform.parent.gameObject);
    }

    public void DestroyOneBase()
    {
        totalBaseDestroyed++;

        OnBaseDestroyed();
    }

    /// <summary>
    /// Example: after three GetGameObjectsToSpawn calls totalBase is 9, so this is true only after
    /// nine DestroyOneBase calls.
    /// </summary>
    public bool IsDestroyAllBase()
    {
        return totalBaseDestroyed == totalBase;
    }

    /// <summary>
    /// Instantiates a random prefab from the array for the type and leaves it inactive until the
    /// level places it.
    /// </summary>
    private GameObject Spawn(BombardingBaseController.BombardingBaseType type)
    {
        GameObject temp = null;

        if (temp == null)
        {
            int random = 0;
            switch (type)
            {
                case BombardingBaseController.BombardingBaseType.Base_1:
                    random = Random.Range(0, bombardingBases_1.Length);
                    temp = Instantiate(bombardingBases_1[random]);
                    break;
                case BombardingBaseController.BombardingBaseType.Base_2:
                    random = Random.Range(0, bombardingBases_2.Length);
                    temp = Instantiate(bombardingBases_2[random]);
                    break;
                case BombardingBaseController.BombardingBaseType.Base_3:
                    random = Random.Range(0, bombardingBases_3.Length);
                    temp = Instantiate(bombardingBases_3[random]);
                    break;
            }
            temp.SetActive(false);
        }

        totalBase++;

        return temp;
    }

    /// <summary>
    /// A random 5 to 7 second base plus 20 seconds per index: index 0 gives 5 to 7, index 8 gives
    /// 165 to 167.
    /// </summary>
    public float GetTimeWithoutSequenceWave(int index)
    {
        return Random.Range(timeRangeByPhase[0][0], timeRangeByPhase[0][1]) + index * 20;
    }

    /// <summary>
    /// Entries 1 to 3 minus one become enum values 0 to 2, so the row {2,3,1} builds types 1, 2 and
    /// 0 in that order.
    /// </summary>
    public GameObject[] GetGameObjectsToSpawn()
    {
        GameObject[] listGameObject = new GameObject[3];
        int random = Random.Range(0, listPhaseRandom.Length);

        for (int i = 0, width = listPhaseRandom[random].Length; i < width; i++)
        {
            listGameObject[i] = Spawn((BombardingBaseController.BombardingBaseType)(listPhaseRandom[random][i] - 1));
        }
        return listGameObject;
    }

    /// <summary>
    /// Only the first call creates the tutorial text, parented to the target and raised two units
    /// above it.
    /// </summary>
    public void CheckShowTutorial(Transform target)
    {
        if (isFirstTimeInScene)
        {
            tut = Instantiate(tutorialText, target).transform;
            tut.localPosition = new Vector3(-0.1f, 2f, 0);
            isFirstTimeInScene = false;
        }
    }
}
