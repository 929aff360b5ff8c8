using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A group of enemies from one prefab. StartTurn waits timeToBegin, then Spawn schedules the
    /// enemies and returns how many it will spawn; the turn ends once that many have spawned and
    /// none is alive. Each enemy it starts gets the turn's enemyFields set, its enemyEvents hooked
    /// and its enemyActions called, in order, after its Restart.
    /// </summary>
    public abstract class TurnManager : MonoBehaviour
    {
        /// <summary>
        /// An [EnemyField] to set or an [EnemyAction] to call, by name. values hold the field's
        /// value or the action's arguments in order, as text converted to their types ("1.5",
        /// "true", an enum name, "x,y,z" for a vector); reference is the one of an object type.
        /// Trailing arguments left out take their defaults.
        /// </summary>
        [Serializable]
        public class EnemyMember
        {
            public string name;
            public List<string> values = new List<string>();
            public UnityEngine.Object reference;
        }

        /// <summary>
        /// The level designer's hook on an [EnemyEventCustom] field, by name: the [EnemyAction]s to run
        /// on the same enemy when it fires. For an EnemyEvent&lt;T&gt; each hook is one entry, value
        /// holding its param as text.
        /// </summary>
        [Serializable]
        public class EnemyEventHook
        {
            public string name;
            public string value;
            public List<EnemyMember> actions = new List<EnemyMember>();
        }

        public BaseEnemy enemyPrefab;
        public float timeToBegin;
        public List<EnemyMember> enemyFields = new List<EnemyMember>();
        public List<EnemyMember> enemyActions = new List<EnemyMember>();
        public List<EnemyEventHook> enemyEvents = new List<EnemyEventHook>();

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
                SetFieldAndAction(enemy);
            }
            CheckEnd();
            return enemy;
        }

        private void SetFieldAndAction(BaseEnemy enemy)
        {
            Type type = enemy.GetType();
            foreach (EnemyMember field in enemyFields)
            {
                FieldInfo info = type.GetField(field.name);
                info.SetValue(enemy, typeof(UnityEngine.Object).IsAssignableFrom(info.FieldType) ? field.reference : ToValue(field.values[0], info.FieldType));
            }
            // A named event is hooked afresh on each spawn; the others keep what the code gave them.
            HashSet<string> hooked = new HashSet<string>();
            foreach (EnemyEventHook hook in enemyEvents)
            {
                FieldInfo info = type.GetField(hook.name);
                List<EnemyMember> actions = hook.actions;
                Action run = () => CallActions(enemy, actions);
                if (info.FieldType == typeof(EnemyEvent))
                {
                    EnemyEvent current = hooked.Add(hook.name) ? null : (EnemyEvent)info.GetValue(enemy);
                    info.SetValue(enemy, current + new EnemyEvent(run));
                    continue;
                }
                if (hooked.Add(hook.name))
                {
                    info.SetValue(enemy, Activator.CreateInstance(info.FieldType));
                }
                Type paramType = info.FieldType.GetGenericArguments()[0];
                Type unitType = typeof(EnemyEventUnit<>).MakeGenericType(paramType);
                object unit = Activator.CreateInstance(unitType);
                unitType.GetField("param").SetValue(unit, ToValue(hook.value, paramType));
                unitType.GetField("action").SetValue(unit, run);
                ((IList)info.FieldType.GetField("units").GetValue(info.GetValue(enemy))).Add(unit);
            }
            CallActions(enemy, enemyActions);
        }

        private static void CallActions(BaseEnemy enemy, List<EnemyMember> actions)
        {
            foreach (EnemyMember action in actions)
            {
                MethodInfo method = enemy.GetType().GetMethod(action.name);
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                int next = 0;
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type parameterType = parameters[i].ParameterType;
                    if (typeof(UnityEngine.Object).IsAssignableFrom(parameterType))
                    {
                        args[i] = action.reference;
                    }
                    else
                    {
                        args[i] = next < action.values.Count ? ToValue(action.values[next++], parameterType) : parameters[i].DefaultValue;
                    }
                }
                method.Invoke(enemy, args);
            }
        }

        private static object ToValue(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                float[] xyz = Array.ConvertAll(text.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
                Vector3 vector = new Vector3(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0f);
                return type == typeof(Vector2) ? (object)(Vector2)vector : vector;
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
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
