/*
 * Makes a protected unit sidestep rockets. Entering the trigger of a tagged enemy whose behaviour
 * id is Rocket stops random wandering and sends the RandomMove 1.5 units horizontally away at
 * speed 0.7. Leaving that trigger drops the speed to 0.25 and resumes random movement.
 */
using UnityEngine;
public class ProtectEvade : MonoBehaviour
{
	public RandomMove move;

	private EnemyBehavior enemyBehavior;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Enemy"))
		{
			EnemyHitDame component = collision.GetComponent<EnemyHitDame>();
			if (component != null)
			{
				enemyBehavior = component.enemyBehavior;
				if (enemyBehavior.id.Equals("Rocket"))
				{
					move.isRandom = false;
					move.wayPoint = base.transform.position;
					// The unit steps away from the rocket's side: at x 2 with the rocket at x 1,
					// the waypoint becomes x 3. Equal x moves right.
					if (base.transform.position.x >= collision.transform.position.x)
					{
						move.wayPoint.x += 1.5f;
					}
					else
					{
						move.wayPoint.x -= 1.5f;
					}
					move.speed = 0.7f;
					move.FindNewPoint();
				}
			}
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.CompareTag("Enemy"))
		{
			EnemyHitDame component = collision.GetComponent<EnemyHitDame>();
			if (component != null)
			{
				enemyBehavior = component.enemyBehavior;
				if (enemyBehavior.id.Equals("Rocket"))
				{
					move.speed = 0.25f;
					move.isRandom = true;
				}
			}
		}
	}
}
