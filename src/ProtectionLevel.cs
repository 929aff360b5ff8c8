/*
 * Sets up a protection level. Start picks distinct random sequence waves from listWave and
 * instantiates them all at once as children of the level. It then records progress on the
 * CountOnMe quest and runs the base LevelManager start.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;

public class ProtectionLevel : LevelManager
{
    [SerializeField] private GameObject[] listWave;

    [SerializeField] private int numberOfWavesEachLevel;
    private List<int> listIndexOfSequenceWave;

    protected override IEnumerator Start()
    {
        int index = 0;
        int numberTotalWave = listWave.Length;

        listIndexOfSequenceWave = new List<int>();

        // numberOfWavesEachLevel must not exceed listWave.Length, since each pick repeats until it
        // finds an unused index.
        for (int i = 0; i < numberOfWavesEachLevel; i++)
        {
            do
            {
                index = Random.Range(0, numberTotalWave);
            } while (listIndexOfSequenceWave.Contains(index));

            listIndexOfSequenceWave.Add(index);
        }

        for (int i = 0; i < numberOfWavesEachLevel; i++)
        {
            GameObject temp = Instantiate(listWave[listIndexOfSequenceWave[i]], Vector3.zero, Quaternion.identity, transform);
            temp.GetComponent<SequenceWave>();
        }

        Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.CountOnMe, 1);
        yield return base.Start();
    }

    IEnumerator StartWaveCoroutine()
    {
        yield return MakeNewWave();
    }
    /// <summary>
    /// Instantiates the same chosen waves one per frame instead of all in one frame.
    /// </summary>
    IEnumerator MakeNewWave()
    {
        int i = 0;
        while (i < numberOfWavesEachLevel)
        {
            GameObject temp = Instantiate(listWave[listIndexOfSequenceWave[i]], Vector3.zero, Quaternion.identity, transform);
            temp.GetComponent<SequenceWave>();
            yield return null;
            i++;
        }
    }
}
