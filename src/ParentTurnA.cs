/*
 * Runs a parent enemy whose child turns are released in rounds. The parent spawns one enemy; as it
 * is set up, TimerActiveParent moves a generated root transform under it, waits past timeToBegin
 * and opens the first ListRound. Update then checks each round's ConditionNextRound flags. When a
 * condition is met, it opens the next round and fires the next of eight custom events on its first
 * enemy. When no child enemy in any round is Started, the cycle resets: a fresh root is built,
 * round timers and flags are cleared, and the first enemy's enemyActive callback fires again.
 */
using Sirenix.OdinInspector;
using SkyGameKit;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParentTurnA : TurnManager
{
	#region Variables && Classes Editor
	/// <summary>
	/// One round: the child turns it releases, plus the condition under which it opens the next
	/// round.
	/// </summary>
	[System.Serializable]
	public class ListRound
	{
		#region Variables Editor
		[OnInspectorGUI("UpdateGUI", true)]
		public ConditionNextRound nextRound;

		[ShowIf("_isShowNumberToNext", true)]
		public int numberToNext;

		[ShowIf("_isShowTimeToNext", true)]
		public int timeToNext;

		public List<ChildTurnA> lstChildTurn;

		[ReadOnly, ShowIf("_isShowTimeToNext", true)]
		public float deltaTime;

		#endregion


		#region Variabels Hide
		[HideInInspector]
		public bool _isShowNumberToNext;

		[HideInInspector]
		public bool _isShowTimeToNext;
		#endregion

		/// <summary>
		/// Cleared once this round has triggered an advance, so it cannot trigger another until
		/// Update resets the cycle.
		/// </summary>
		[HideInInspector]
		public bool running = true;

		public int TotalEnemyInPool
		{
			get
			{
				int count = 0;
				foreach (var child in lstChildTurn)
				{
					foreach (var enemy in child.EnemyList)
					{
						if (enemy.State == EnemyState.Pooled)
						{
							count++;
						}
					}
				}
				return count;
			}
		}

		public int TotalEnemyInStart
		{
			get
			{
				int count = 0;
				foreach (var child in lstChildTurn)
				{
					foreach (var enemy in child.EnemyList)
					{
						if (enemy.State == EnemyState.Started)
						{
							count++;
						}
					}
				}
				return count;
			}
		}

		public void ActiveEventEnemyActive( )
		{
			foreach ( var child in lstChildTurn)
			{
				child.FireEventEnemyActive();
			}
		}

        /// <summary>
        /// Parents child enemy i to every bone whose sttBone equals child.sttBone[i], so when
        /// several bones match, the last one wins. Child turns whose sttBone count differs from
        /// their position count are left as they are, and EnemyList must hold at least
        /// position.Count entries.
        /// </summary>
        public void ActiveSTTBone( AvatarSpine avatar)
        {
            var lenghtList = avatar.lstSkeletonSpine.Count;
            foreach ( var child in lstChildTurn)
            {
                var count = child.position.Count;
                if (child.sttBone.Count == count)
                {
                    for ( int i = 0; i< count; i++)
                    {
                        for ( int j = 0; j< lenghtList; j++)
                        {
                            if ( child.sttBone[i] == avatar.lstSkeletonSpine[j].sttBone)
                            {
                                child.EnemyList[i].transform.SetParent(avatar.lstSkeletonSpine[j].transformBone);
                            }
                        }
                    }
                }
            }
        }

		#region Private Variables
		/// <summary>
		/// Runs while the inspector draws nextRound and turns its flag bits into the two ShowIf
		/// switches.
		/// </summary>
		private void UpdateGUI()
		{
			if ((nextRound & ConditionNextRound.NumberToNext).Equals(ConditionNextRound.NumberToNext))
			{
				_isShowNumberToNext = true;
			}
			else
			{
				_isShowNumberToNext = false;
			}

			if ((nextRound & ConditionNextRound.Time).Equals(ConditionNextRound.Time))
			{
				_isShowTimeToNext = true;
			}
			else
			{
				_isShowTimeToNext = false;
			}
		}

		#endregion
	}

	/// <summary>
	/// Flags may be combined; for example, 5 means AllEnemyDead and Time together.
	/// </summary>
	[Flags]
	public enum ConditionNextRound
	{
		AllEnemyDead = 1,
		NumberToNext = 2,
		Time = 4,
	}
    #endregion

    #region Private Variables

    [ToggleGroup("IsShowRoundManager", "Round Manager")]
    public bool IsShowRoundManager;

    [ToggleGroup("IsShowRoundManager")]
	public List<ListRound> listRound;

    [ToggleGroup("IsShowRoundManager")]
    [ReadOnly]
    public int nextIndexRound;

    [ToggleGroup("IsShowRoundManager")]
    [ReadOnly]
    public bool roundParentActive;

	[Header("Bone Imagine")]
	public bool isSyncBoneImagine = true;

	private int CountRound { get { return listRound.Count; } }

	[HideInInspector]
	public Transform boneImagine;

	private const string nameRootImagine = "Root Imagine";

	private float timeToNextEnemy;
	/// <summary>
	/// Caps how many rounds ActiveNextRound can open, on top of the limit set by the size of
	/// listRound.
	/// </summary>
	private int maxRound = 100;
    private int number = 1;
	private int CurrentEnemyAllRound
	{
		get
		{
			int total = 0;
			foreach (var round in listRound)
			{
				total += round.TotalEnemyInStart;
			}
			return total;
		}
	}
    #endregion

    #region Monobehaviour
    /// <summary>
    /// Index of the next enemyCustom hook, from 0 to 7; it is reset only in Spawn, not when Update
    /// resets the cycle.
    /// </summary>
    private int _countCustomEvent = 0;

    void Awake()
	{
		CreateBone();

    }
    /// <summary>
    /// Awake calls this so child turns get rootParent early, and Update calls it again on each
    /// reset. Each call creates a new GameObject under this transform and copies timeToBegin to
    /// every child turn.
    /// </summary>
    private void CreateBone()
	{
		boneImagine = new GameObject(nameRootImagine).transform;
		boneImagine.SetParent(transform);
		foreach (var parentRound  in listRound)
		{
			foreach ( var childRound in parentRound.lstChildTurn)
			{
				childRound.rootParent = boneImagine;
                childRound.timeToBegin = timeToBegin;
            }

		}
	}
    #endregion

    #region Public Methods
    protected override int Spawn()
    {
		_countCustomEvent = 0;
        // Schedules SpawnEnemy number times, which is one, and restarts the custom event counter
        // for the new parent.
        this.DoActionEveryTime(timeToNextEnemy, number, () => { SpawnEnemy(); },true,false);
        return number;
    }

    protected override bool BeforeSetFieldAndAction(BaseEnemy input)
    {
		StartCoroutine(TimerActiveParent( input));
        return base.BeforeSetFieldAndAction(input);
    }
	
	protected IEnumerator TimerActiveParent( BaseEnemy input)
	{
		// Moving the root under the parent enemy makes the child enemies that ChildTurnA parented
		// to it follow the parent.
		boneImagine.SetParent(input.transform);
		// Waits 0.1 s past the timeToBegin that CreateBone copied to every child turn.
		yield return new WaitForSeconds(timeToBegin + 0.1f);
		ActiveNextRound();
		roundParentActive = true;

        // Without sync, child enemies are moved from the root onto the AvatarSpine bones that
        // match their sttBone numbers.
        if (!isSyncBoneImagine)
        {
            AvatarSpine zone = input.GetComponent<AvatarSpine>();
            if (zone != null)
            {
                foreach ( var round in listRound)
                {
                    round.ActiveSTTBone(zone);
                }
            }
        }
    }

    public void ActiveNextRound()
    {
        if(nextIndexRound < CountRound && nextIndexRound < maxRound )
        {
            Debug.Log("Active Child Round: " + nextIndexRound);
            // Opens the round at nextIndexRound, which is not necessarily the round whose
            // condition fired; each fired condition moves the index on by one.
            listRound[nextIndexRound].ActiveEventEnemyActive();
            nextIndexRound++;
        }
    }

    private void Update()
    {
        if (roundParentActive)
        {
            foreach (var round in listRound)
            {
                // AllEnemyDead takes precedence: when it is set, NumberToNext is not checked for
                // that round.
                if ((round.nextRound & ConditionNextRound.AllEnemyDead).Equals(ConditionNextRound.AllEnemyDead))
                {
                    if (round.running && (round.TotalEnemyInStart <= 0))
                    {
                        ActiveNextRound();
                        FireCustomEvent();
                        round.running = false;
                    }
                }
                else if ((round.nextRound & ConditionNextRound.NumberToNext).Equals(ConditionNextRound.NumberToNext))
                {
                    // For example, a numberToNext of 2 advances once two or fewer of this round's
                    // enemies remain Started.
                    if(round.running && (round.TotalEnemyInStart <= round.numberToNext))
                    {
                        ActiveNextRound();
                        FireCustomEvent();
                        round.running = false;
                    }
                }

                // Time is checked alongside the other flags, so a round with both fires on
                // whichever comes first; deltaTime keeps growing after running is cleared, until
                // the reset.
                if ((round.nextRound & ConditionNextRound.Time).Equals(ConditionNextRound.Time))
                {
                    round.deltaTime += Time.deltaTime;
                    if( round.running && (round.deltaTime >= round.timeToNext) )
                    {
                        ActiveNextRound();
                        FireCustomEvent();
                        round.running = false;
                    }
                }


            }
            // Reached when no child enemy in any round is Started; roundParentActive goes false,
            // so Update stops checking rounds until TimerActiveParent sets it again.
            if ( CurrentEnemyAllRound == 0) {
                roundParentActive = false;
                nextIndexRound = 0;
                // Builds a new root under this transform; the previous root stays parented to the
                // parent enemy.
                CreateBone();
                foreach ( var  round in listRound)
                {
                    round.deltaTime = 0;
                    round.running = true;
                }
                FireEventEnemyActive();
			}
        }

    }

    private void FireCustomEvent()
    {
        // At most eight hooks fire per spawn, and only a non-pooled first enemy receives them; the
        // counter advances only when such an enemy is found.
        if ( _countCustomEvent < 8)
        {
            BaseEnemy enemy = null;
            if (EnemyList == null || EnemyList.Count == 0) return;
            if (EnemyList[0].State != EnemyState.Pooled) enemy = EnemyList[0];
            
            if ( enemy != null)
            {
				switch (_countCustomEvent)
				{
					case 0:
						var event1 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom1;
						if (event1 == null) break;
						event1();
						break;
					case 1:
                        var event2 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom2;
                        if (event2 == null) break;
                        event2();
                        break;

                    case 2:
                        var event3 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom3;
                        if (event3 == null) break;
                        event3();
                        break;

                    case 3:
                        var event4 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom4;
                        if (event4 == null) break;
                        event4();
                        break;

                    case 4:
                        var event5 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom5;
                        if (event5 == null) break;
                        event5();
                        break;

                    case 5:
                        var event6 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom6;
                        if (event6 == null) break;
                        event6();
                        break;

                    case 6:
                        var event7 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom7;
                        if (event7 == null) break;
                        event7();
                        break;

                    case 7:
                        var event8 = enemy.gameObject.GetComponent<EnemyBehavior>().enemyCustom8;
                        if (event8 == null) break;
                        event8();
                        break;
                }
                _countCustomEvent++;
			}
		}
	}
	private void FireEventEnemyActive()
	{
		BaseEnemy enemy = null;
		// Assumes EnemyList holds at least one entry, and that enemy must carry an EnemyBehavior.
		if (EnemyList[0].State != EnemyState.Pooled) enemy = EnemyList[0];
		if (enemy != null)
		{
			var enemyEvent = enemy.gameObject.GetComponent<EnemyBehavior>().enemyActive;
			if (enemyEvent == null) return;
			enemyEvent();
		}
	}
    #endregion
}
