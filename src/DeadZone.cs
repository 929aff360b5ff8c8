using SkyGameKit;
using UnityEngine;

public class DeadZone : MonoBehaviour
{
	public Vector2 topleft;

	public Vector2 bottomright;

	private Collider2D mycollider;

	private EnemyBehavior enemyBehavior;

	private void Start()
	{
		mycollider = GetComponent<Collider2D>();
	}

	private bool isContains(Vector2 point)
	{
		float x = point.x;
		float y = point.y;
		return topleft.x <= x && x <= bottomright.x && topleft.y >= y && y >= bottomright.y;
	}

	private bool isContains2(Vector2 point)
	{
		return mycollider.bounds.Contains(point);
	}

	/// <summary>
	/// An Enemy-tagged collider that leaves the zone dies only if its pivot lies outside this
	/// collider's bounds. A collider without EnemyHitDame is passed over.
	/// </summary>
	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.tag == "Enemy")
		{
			EnemyHitDame enemyHitDame = collision.GetComponent<EnemyHitDame>();
			if (enemyHitDame == null) return;
			enemyBehavior = enemyHitDame.enemyBehavior;
			if (!isContains2(collision.transform.position))
			{
				enemyBehavior.Die(EnemyKilledBy.DeadZone);
			}
		}
	}
}
