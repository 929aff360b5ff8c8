using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// An enemy that a turn spawns: Restart starts a life at full HP, HP at or below 0 kills it,
    /// and Die takes it off the level's alive list, tells its turn and hides it until the turn
    /// spawns it again.
    /// </summary>
    public class BaseEnemy : MonoBehaviour
    {
        public long startHP;

        protected long _currentHP;

        public EnemyState State { get; set; }

        /// <summary>
        /// Its place in its turn's EnemyList, counted from 0 in spawn order.
        /// </summary>
        [HideInInspector]
        public int Index;

        [HideInInspector]
        public TurnManager MotherTurn;

        public virtual long CurrentHP
        {
            get
            {
                return _currentHP;
            }
            set
            {
                _currentHP = value;
                if (State == EnemyState.Started && _currentHP <= 0)
                {
                    Die();
                }
            }
        }

        public virtual void Restart()
        {
            State = EnemyState.Started;
            _currentHP = startHP;
        }

        public virtual void Die(EnemyKilledBy type = EnemyKilledBy.Player)
        {
            // A second death in the same life (two hits in one frame) does nothing.
            if (State != EnemyState.Started)
            {
                return;
            }

            State = EnemyState.Killed;
            if (LevelManager.Instance != null)
            {
                LevelManager.Instance.AliveEnemy.Remove(this);
            }

            gameObject.SetActive(false);
            if (MotherTurn != null)
            {
                MotherTurn.OnEnemyDie(this);
            }
        }
    }
}
