/*
 * Sets up a bombarding level. Start picks distinct random sequence waves, and a coroutine
 * instantiates them one per frame. After that, nine bombarding bases are scheduled to appear at
 * staggered delays. The bases come from BombardingController already instantiated but inactive;
 * they are only positioned and activated when their delay ends.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;

public class BombardingLevel : LevelManager
{
    [SerializeField] private GameObject[] listWave;

    [SerializeField] private int numberOfWavesEachLevel;
    const float posYToSpawn = 17f;
    const float posXLeftToSpawn = -2.5f;
    const float posXRightToSpawn = 1.5f;

    const int number_of_phase_each_level = 3;
    const int number_of_base_each_phase = 3;
    private List<int> listIndexOfSequenceWave;

    protected override IEnumerator Start()
    {
        int index = 0;
        int numberTotalWave = listWave.Length;

        listIndexOfSequenceWave = new List<int>();

        // Draws indices until an unused one appears, so numberOfWavesEachLevel must not exceed
        // listWave.Length or the loop never ends.
        for (int i = 0; i < numberOfWavesEachLevel; i++)
        {
            do
            {
                index = Random.Range(0, numberTotalWave);
            } while (listIndexOfSequenceWave.Contains(index));

            listIndexOfSequenceWave.Add(index);
        }

        StartCoroutine(StartWaveCoroutine());

        Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.GiftsFromTheSky, 1);
        yield return base.Start();
    }

    IEnumerator StartWaveCoroutine()
    {
        yield return MakeNewWave();
        CreateNewBombardingWave();
    }
    IEnumerator MakeNewWave()
    {
        int i = 0;
        while (i < numberOfWavesEachLevel)
        {
            SequenceWave newWave = Instantiate(listWave[listIndexOfSequenceWave[i]], Vector3.zero, Quaternion.identity, transform).GetComponent<SequenceWave>(); ;
            AddSequenceWave(newWave);
            yield return null;
            i++;
        }
    }

    private void CreateNewBombardingWave()
    {
        // Counts across phases so every base gets its own delay slot; the ninth base uses index 8,
        // about 165 seconds after scheduling.
        int timeCounter = 0;
        for (int i = 0; i < number_of_phase_each_level; i++)
        {
            var temp = BombardingController.Instance.GetGameObjectsToSpawn();

            for (int j = 0; j < number_of_base_each_phase; j++)
            {
                StartCoroutine(CoroutineCreateNewScrollWave(BombardingController.Instance.GetTimeWithoutSequenceWave(timeCounter), temp[j]));
                timeCounter++;
            }
        }
    }

    private IEnumerator CoroutineCreateNewScrollWave(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        CreateBombardingBase(obj);
    }

    private void CreateBombardingBase(GameObject obj)
    {
        obj.transform.parent = transform;
        // Random x between -2.5 and 1.5 at height 17, set after reparenting so this world position
        // is the one kept.
        obj.transform.position = new Vector3(Random.Range(posXLeftToSpawn, posXRightToSpawn), posYToSpawn, 0f);
        obj.SetActive(true);
    }
}
