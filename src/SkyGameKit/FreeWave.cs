using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A wave whose turns start only when called by name (an enemy's CallFreeTurn, a boss
    /// spawning its children); it does not hold up its sequence wave.
    /// </summary>
    public class FreeWave : WaveManager
    {
        /// <summary>
        /// The turn with this object name under any free wave, or null.
        /// </summary>
        public static TurnManager GetTurn(string turnName)
        {
            foreach (var wave in FindObjectsOfType<FreeWave>())
            {
                foreach (var turn in wave.GetComponentsInChildren<TurnManager>(true))
                {
                    if (turn.name == turnName)
                    {
                        return turn;
                    }
                }
            }
            return null;
        }

        public static void StartTurn(TurnManager turn)
        {
            turn.StartTurn();
        }

        public override void StartWave()
        {
            State = WaveState.Started;
            EndWave();
        }
    }
}
