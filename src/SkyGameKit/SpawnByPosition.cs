using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A turn that spawns one enemy at each world position, in order, the first at once and the
    /// next every timeBetween seconds.
    /// </summary>
    public class SpawnByPosition : TurnManager
    {
        public Vector2[] position = new Vector2[0];
        public float timeBetween;

        /// <summary>
        /// The position index of the next enemy to spawn.
        /// </summary>
        protected int enemyIndex;

        protected override int Spawn()
        {
            enemyIndex = 0;
            this.DoActionEveryTime(timeBetween, position.Length, () => { SpawnEnemy(); }, true, false);
            return position.Length;
        }

        protected override BaseEnemy SpawnEnemy()
        {
            BaseEnemy enemy = base.SpawnEnemy();
            enemy.transform.position = position[enemyIndex];
            enemyIndex++;
            return enemy;
        }
    }
}
