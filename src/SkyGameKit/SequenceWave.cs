/*
 * Starts a level step by showing it and raising onStartWave. It then collects every WaveManager
 * below it, inactive ones included, subscribes to each wave's end and calls OnSequenceStart on
 * each. The step ends once every collected wave reports Ended, or at once when there are none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// One step of a level: the waves below it. It stays hidden until the level starts it, and
    /// ends when all its waves have ended.
    /// </summary>
    public class SequenceWave : MonoBehaviour
    {
        public Action onStartWave;
        public Action onEndWave;

        private List<WaveManager> waves = new List<WaveManager>();

        public bool IsEnd { get; private set; }

        public void StartSequence()
        {
            gameObject.SetActive(true);
            if (onStartWave != null)
            {
                onStartWave();
            }
            waves = new List<WaveManager>(GetComponentsInChildren<WaveManager>(true));
            foreach (var wave in waves)
            {
                wave.onWaveEnd += OnWaveEnd;
            }
            // Every wave is subscribed before any OnSequenceStart runs, so an end raised during
            // those calls still reaches OnWaveEnd and its all-ended check.
            foreach (var wave in waves)
            {
                wave.OnSequenceStart();
            }
            if (waves.Count == 0)
            {
                EndSequence();
            }
        }

        private void OnWaveEnd(WaveManager wave)
        {
            wave.onWaveEnd -= OnWaveEnd;
            if (waves.TrueForAll(w => w.State == WaveState.Ended))
            {
                EndSequence();
            }
        }

        private void EndSequence()
        {
            // This guard stops onEndWave from being raised a second time.
            if (IsEnd)
            {
                return;
            }
            IsEnd = true;
            if (onEndWave != null)
            {
                onEndWave();
            }
        }
    }
}
