// Stand-in for I2 MiniGames' prize wheel: SetupGame collects the reward slots under the wheel,
// StartSpinning picks one by the slots' Probability weights and, after the spin time, reports its
// index through OnFinishSpinning (the scene wires it to the popup). Nothing turns on screen.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace I2.MiniGames
{
    public class PrizeWheel : MonoBehaviour
    {
        public Transform _Selector;
        public float SpinTime = 3f;
        public UnityEvent<int> OnFinishSpinning;

        private readonly List<PrizeWheel_Reward> rewards = new List<PrizeWheel_Reward>();

        public void SetupGame()
        {
            rewards.Clear();
            rewards.AddRange(GetComponentsInChildren<PrizeWheel_Reward>(true));
        }

        public void StartSpinning()
        {
            StartCoroutine(Spin(PickReward()));
        }

        private int PickReward()
        {
            float total = 0;
            foreach (PrizeWheel_Reward reward in rewards) total += reward.Probability;
            float roll = Random.Range(0f, total);
            for (int i = 0; i < rewards.Count; i++)
            {
                roll -= rewards[i].Probability;
                if (roll < 0 || i == rewards.Count - 1) return i;
            }
            return -1;
        }

        private IEnumerator Spin(int index)
        {
            yield return new WaitForSeconds(SpinTime);
            if (index >= 0) OnFinishSpinning.Invoke(index);
        }
    }

    public class PrizeWheel_Reward : MonoBehaviour
    {
        public float Probability;
    }
}
