using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A turn that spawns number enemies at its own position, the first at once and the next
    /// every timeBetween seconds.
    /// </summary>
    public class SpawnByNumber : TurnManager
    {
        public int number = 1;
        public float timeBetween;

        protected override int Spawn()
        {
            this.DoActionEveryTime(timeBetween, number, () => { SpawnEnemy(); }, true, false);
            return number;
        }
    }
}
