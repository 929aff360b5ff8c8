using System;
using System.Collections;
using System.Collections.Generic;
using SkyGameKit;
using UnityEngine;

/// <summary>
/// Runs a level: its sequence waves one after another (those below it at Start, then those added
/// with AddSequenceWave), and ends the level in Victory when the last has ended. It keeps the
/// enemies alive in the level.
/// </summary>
public class LevelManager : SgkSingleton<LevelManager>
{
    public List<BaseEnemy> AliveEnemy = new List<BaseEnemy>();

    public Action OnStateChange = () => { };
    public Action<SequenceWave> OnNextSequenceWave = sequence => { };

    private List<SequenceWave> sequenceWaves = new List<SequenceWave>();
    private LevelState state;

    public SequenceWave CurrentSequenceWave { get; private set; }

    /// <summary>
    /// Setting it raises OnStateChange.
    /// </summary>
    public LevelState State
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
            OnStateChange();
        }
    }

    protected virtual IEnumerator Start()
    {
        foreach (var sequence in GetComponentsInChildren<SequenceWave>(true))
        {
            AddSequenceWave(sequence);
        }

        for (int i = 0; i < sequenceWaves.Count && State == LevelState.Playing; i++)
        {
            CurrentSequenceWave = sequenceWaves[i];
            OnNextSequenceWave(CurrentSequenceWave);
            CurrentSequenceWave.StartSequence();
            while (!CurrentSequenceWave.IsEnd)
            {
                yield return null;
            }
        }

        if (State == LevelState.Playing)
        {
            EndLevel(true);
        }
    }

    /// <summary>
    /// Queues a sequence wave after the others; it stays hidden until its turn.
    /// </summary>
    public void AddSequenceWave(SequenceWave sequence)
    {
        if (sequenceWaves.Contains(sequence))
        {
            return;
        }
        sequenceWaves.Add(sequence);
        sequence.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ends a level still playing in Victory or Defeat.
    /// </summary>
    public void EndLevel(bool isWin)
    {
        if (State != LevelState.Playing)
        {
            return;
        }
        State = isWin ? LevelState.Victory : LevelState.Defeat;
    }
}
