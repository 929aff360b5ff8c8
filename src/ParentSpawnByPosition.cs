/*
 * Spawns a single parent enemy and activates a list of EnemyBehaviors in successive rounds, with
 * round sizes taken from tarticleGroup starting at its last entry and moving backward.
 * ActiveTurnParentSpawnByPosition starts round 1 once. Each enemy passed to
 * SendRemoveEnemyToParent moves to the dead list and lowers the round's count. When that count
 * reaches zero, the parent's enemyCustom hook for the round fires and the next group, taken from
 * the end of the remaining list, is activated.
 */
using Sirenix.OdinInspector;
using SkyGameKit;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ParentSpawnByPosition : SpawnByNumber
{
    #region Variables
    [BoxGroup("Trạng thái của Enemy", true, true), LabelText("Hiệp đấu"), HideInInspector]
    public int round;

    [BoxGroup("Trạng thái của Enemy"), LabelText("Số Enemy hợp lệ"), HideInInspector]
    public int enemyActiveInRound = 0;
    #endregion

    #region Variables Editor
    [HideInInspector]
    public EnemyBehavior enemyBehaviorParent;

    private bool flagActiveParent = false;
    
    /// <summary>
    /// Round r uses tarticleGroup[Length - r]: with {2, 3}, round 1 activates 3 enemies and round 2
    /// activates 2.
    /// </summary>
    [BoxGroup("Trạng thái của Enemy"), LabelText("Round : Number Enemy"), TableMatrix]
    public int[] tarticleGroup = new int[2] { 1, 0};

    #endregion

    #region Variables Hide
    [HideInInspector]
    public List<EnemyBehavior> listEnemyBehaviors = new List<EnemyBehavior>();

    [HideInInspector]
    public List<EnemyBehavior> listEnemyBehaviorDeads = new List<EnemyBehavior>();
    #endregion

    #region Monobehaviour
    private void Awake()
    {
        // Forces the inherited number to one and hides any SpriteRenderer on this object.
        number = 1;
        var m_SpriteRenderer = GetComponent<SpriteRenderer>();
        if ( m_SpriteRenderer != null)
        {
            m_SpriteRenderer.enabled = false;
        }
    }
    #endregion

    #region Public Methods
    protected override BaseEnemy SpawnEnemy()
    {
        enemyBehaviorParent = base.SpawnEnemy() as EnemyBehavior;
        listEnemyBehaviors.Add(enemyBehaviorParent);
        // Gives the spawned enemy a reference back to this spawner; enemyBehaviorParent always
        // holds the most recently spawned enemy.
        enemyBehaviorParent.parentSpawnByPosition = this;
        return enemyBehaviorParent;
    }
	
	private Vector2 RotateLocalPosition(Vector2 pos, Vector2 parentPos, float angles)
	{
		return Fu.RotateVector2(pos, angles) + parentPos;
	}
	public void ActiveTurnParentSpawnByPosition()
	{
		// The flag makes this a one-time call; later calls do nothing.
		if ( !flagActiveParent)
		{
            flagActiveParent = true;
			round = 1;
			enemyActiveInRound = tarticleGroup[tarticleGroup.Length - round];
			// Activates the last enemyActiveInRound entries, starting from the end: with 5 listed
			// and 3 to activate, these are indices 4, 3 and 2.
			for ( int i = listEnemyBehaviors.Count - 1;i >= listEnemyBehaviors.Count - enemyActiveInRound; i--)
			{
				var enemyEvent = listEnemyBehaviors[i].enemyActive;
				if (enemyEvent == null) continue;
				enemyEvent();
			}	
		}
	}

    public void SendRemoveEnemyToParent(EnemyBehavior input)
    {
        // The Contains check keeps the same enemy from being counted twice.
        if (listEnemyBehaviors.Contains(input))
        {
            listEnemyBehaviors.Remove(input);
            listEnemyBehaviorDeads.Add(input);
            enemyActiveInRound--;
            var enemyDeactive = input.enemyDeactive;
            if (enemyDeactive != null) enemyDeactive();

            // The round < Length check keeps the index from going below zero: once round equals
            // Length, the last group has been used and no further round starts.
            if (enemyActiveInRound == 0 && round < tarticleGroup.Length)
            {
                // Rounds 1 to 8 call the matching enemyCustom hook on the parent enemy; higher
                // rounds call none but still advance.
                switch ( round)
                {
                    case 1:
                        var enemyCustom1 = enemyBehaviorParent.enemyCustom1;
                        if (enemyCustom1 == null) break;
                        enemyCustom1();
                        break;
                    case 2:
                        var enemyCustom2 = enemyBehaviorParent.enemyCustom2;
                        if (enemyCustom2 == null) break;
                        enemyCustom2();
                        break;
                    case 3:
                        var enemyCustom3 = enemyBehaviorParent.enemyCustom3;
                        if (enemyCustom3 == null) break;
                        enemyCustom3();
                        break;
                    case 4:
                        var enemyCustom4 = enemyBehaviorParent.enemyCustom4;
                        if (enemyCustom4 == null) break;
                        enemyCustom4();
                        break;
                    case 5:
                        var enemyCustom5 = enemyBehaviorParent.enemyCustom5;
                        if (enemyCustom5 == null) break;
                        enemyCustom5();
                        break;
                    case 6:
                        var enemyCustom6 = enemyBehaviorParent.enemyCustom6;
                        if (enemyCustom6 == null) break;
                        enemyCustom6();
                        break;
                    case 7:
                        var enemyCustom7 = enemyBehaviorParent.enemyCustom7;
                        if (enemyCustom7 == null) break;
                        enemyCustom7();
                        break;
                    case 8:
                        var enemyCustom8 = enemyBehaviorParent.enemyCustom8;
                        if (enemyCustom8 == null) break;
                        enemyCustom8();
                        break;
                }
                round++;
                enemyActiveInRound = tarticleGroup[tarticleGroup.Length - round];
                // With the activated tail removed, the list's new tail is the next group: in the
                // {2, 3} example, once the three die, the two left at indices 1 and 0 activate.
                for (int i = listEnemyBehaviors.Count - 1; i >= listEnemyBehaviors.Count - enemyActiveInRound; i--)
                {
                    var enemyEvent = listEnemyBehaviors[i].enemyActive;
                    if (enemyEvent == null) continue;
                    enemyEvent();
                }
            }
        }
    }
    #endregion
}
