/*
 * Places one enemy per entry of position, as an offset from this turn's transform, and parents it
 * under rootParent, which ParentTurnA sets to its shared root in CreateBone. SpawnEnemy is handed
 * to DoActionEveryTime with position.Count as the count. FireEventEnemyActive lets a parent round
 * trigger each alive enemy's enemyActive callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SkyGameKit;
using Sirenix.OdinInspector;
using TinyScriptHandle;

public class ChildTurnA : TurnManager
{
	#region Private Variables
	/// <summary>
	/// Offsets from this transform, one per enemy; the list's count is the spawn count, and each
	/// enemy reads its own entry by Index.
	/// </summary>
	public List<Vector2> position = new List<Vector2>();

    /// <summary>
    /// Bone numbers that ParentTurnA matches against AvatarSpine bones; they are used only when
    /// this list has exactly as many entries as position.
    /// </summary>
    public List<int> sttBone = new List<int>();


    [HeaderAttribute("Turn Manager")]
	public ParentTurnA parentTurnA;

	[HideInInspector]
	public Transform rootParent;

	private float timeToNextEnemy;


    #endregion

    #region Public Methods
    protected override int Spawn()
    {
        if (position.Count > 0)
        {
			this.DoActionEveryTime(timeToNextEnemy, position.Count, () => {
                SpawnEnemy();
				}, true,false);
        }
        return position.Count;
    }

    protected override bool BeforeSetFieldAndAction(BaseEnemy enemy)
    {
        enemy.transform.position = transform.position + (Vector3)position[enemy.Index];
        enemy.transform.SetParent(rootParent);
        return base.BeforeSetFieldAndAction(enemy);
    }

	public void FireEventEnemyActive()
	{
		List<BaseEnemy> lst = GetAliveEnemy();
		if (lst.Count > 0)
		{
			// Walks the alive enemies from the back; each one must carry an EnemyBehavior, and an
			// enemy whose enemyActive is null is skipped.
			for (int i = lst.Count - 1; i >= 0 ; i--)
			{
				var enemyEvent = lst[i].gameObject.GetComponent<EnemyBehavior>().enemyActive;
				if (enemyEvent == null) continue;
				enemyEvent();
			}
		}
	}
	#endregion

	#region Miscellaneous
	void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        foreach( var e in position)
        {
            if( parentTurnA != null)
            Gizmos.DrawWireSphere(RotateLocalPosition(e, transform.position,parentTurnA.transform.localEulerAngles.z), 0.3f);
        }
        Gizmos.color = Color.red;
        foreach ( var e in position)
        {
            if (parentTurnA != null)
            {
                Gizmos.DrawWireSphere(RotateLocalPosition(e, transform.position, parentTurnA.transform.localEulerAngles.z), 0.3f);
            }
                
        }
    }
	private Vector2 RotateLocalPosition(Vector2 pos, Vector2 parentPos, float angles)
	{
        return Fu.RotateVector2(pos, angles) + parentPos;
    }
	#endregion
}
