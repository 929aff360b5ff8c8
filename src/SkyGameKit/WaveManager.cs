using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A wave: the turns below it, started together when its sequence wave comes; it ends when
    /// all of them have ended.
    /// </summary>
    public class WaveManager : MonoBehaviour
    {
        /// <summary>
        /// Raised once when the wave ends.
        /// </summary>
        public Action<WaveManager> onWaveEnd;

        private List<TurnManager> turns = new List<TurnManager>();

        public WaveState State { get; protected set; }

        /// <summary>
        /// Called when the wave's sequence wave starts; a plain wave starts at once.
        /// </summary>
        public virtual void OnSequenceStart()
        {
            StartWave();
        }

        public virtual void StartWave()
        {
            State = WaveState.Started;
            turns = new List<TurnManager>(GetComponentsInChildren<TurnManager>(true));
            foreach (var turn in turns)
            {
                turn.onTurnEnd += OnTurnEnd;
            }
            foreach (var turn in turns)
            {
                turn.StartTurn();
            }
            if (turns.Count == 0)
            {
                EndWave();
            }
        }

        private void OnTurnEnd(TurnManager turn)
        {
            turn.onTurnEnd -= OnTurnEnd;
            if (turns.TrueForAll(t => t.IsEnd))
            {
                EndWave();
            }
        }

        protected void EndWave()
        {
            if (State == WaveState.Ended)
            {
                return;
            }
            State = WaveState.Ended;
            if (onWaveEnd != null)
            {
                onWaveEnd(this);
            }
        }
    }
}
