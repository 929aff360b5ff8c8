using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A turn whose enemies come out of a boss: they spawn at the boss transform, which the
    /// caller sets before starting the turn.
    /// </summary>
    public class SpawnByBoss : SpawnByNumber
    {
        public Transform boss;

        protected override BaseEnemy SpawnEnemy()
        {
            BaseEnemy enemy = base.SpawnEnemy();
            enemy.transform.position = boss.position;
            return enemy;
        }
    }
}
