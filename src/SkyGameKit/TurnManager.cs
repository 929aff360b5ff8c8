using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A group of enemies from one prefab. StartTurn waits timeToBegin, then Spawn schedules the
    /// enemies and returns how many it will spawn; the turn ends once that many have spawned and
    /// none is alive.
    /// </summary>
    public abstract class TurnManager : MonoBehaviour
    {
        public BaseEnemy enemyPrefab;
        public float timeToBegin;

        /// <summary>
        /// Raised once when the turn ends.
        /// </summary>
        public Action<TurnManager> onTurnEnd;

        private List<BaseEnemy> enemyList = new List<BaseEnemy>();
        private int spawnedCount;
        private int totalEnemy;

        /// <summary>
        /// The turn's enemies by Index; a rerun of the turn reuses them.
        /// </summary>
        public List<BaseEnemy> EnemyList
        {
            get { return enemyList; }
        }

        public bool IsEnd { get; private set; }

        public void StartTurn()
        {
            IsEnd = false;
            StartCoroutine(BeginRoutine());
        }

        private IEnumerator BeginRoutine()
        {
            yield return new WaitForSeconds(timeToBegin);
            spawnedCount = 0;
            totalEnemy = Spawn();
            CheckEnd();
        }

        /// <summary>
        /// Schedules the SpawnEnemy calls and returns their number.
        /// </summary>
        protected abstract int Spawn();

        /// <summary>
        /// Called on each spawned enemy before it starts; false leaves it pooled and unstarted.
        /// </summary>
        protected virtual bool BeforeSetFieldAndAction(BaseEnemy enemy)
        {
            return true;
        }

        /// <summary>
        /// Spawns the next enemy at the turn's position and starts it.
        /// </summary>
        protected virtual BaseEnemy SpawnEnemy()
        {
            int index = spawnedCount;
            spawnedCount++;
            BaseEnemy enemy;
            if (index < enemyList.Count)
            {
                enemy = enemyList[index];
                enemy.transform.position = transform.position;
            }
            else
            {
                enemy = Instantiate(enemyPrefab, transform.position, Quaternion.identity);
                enemyList.Add(enemy);
            }
            enemy.gameObject.SetActive(true);
            enemy.State = EnemyState.Pooled;
            enemy.Index = index;
            enemy.MotherTurn = this;
            if (BeforeSetFieldAndAction(enemy))
            {
                enemy.Restart();
                if (LevelManager.Instance != null)
                {
                    LevelManager.Instance.AliveEnemy.Add(enemy);
                }
            }
            CheckEnd();
            return enemy;
        }

        public List<BaseEnemy> GetAliveEnemy()
        {
            return enemyList.FindAll(enemy => enemy.State == EnemyState.Started);
        }

        /// <summary>
        /// Called by a dying enemy of this turn.
        /// </summary>
        public void OnEnemyDie(BaseEnemy enemy)
        {
            CheckEnd();
        }

        private void CheckEnd()
        {
            if (IsEnd || spawnedCount < totalEnemy || GetAliveEnemy().Count > 0)
            {
                return;
            }
            IsEnd = true;
            if (onTurnEnd != null)
            {
                onTurnEnd(this);
            }
        }
    }
}
