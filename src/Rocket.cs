/*
 * Rocket enemy that restarts tagged Default with its sprite and hit box off. The ActiveRocket
 * action tags it Enemy and turns both back on.
 */
using SkyGameKit;
using UnityEngine;

public class Rocket : EnemyEx
{
	public GameObject spriteRenderer;

	public override void Restart()
	{
		base.Restart();
		base.gameObject.tag = "Default";
		spriteRenderer.SetActive(value: false);
		boxEnemy.SetActive(value: false);
	}

	[EnemyAction]
	public void ActiveRocket(float speed)
	{
		base.gameObject.tag = "Enemy";
		spriteRenderer.SetActive(value: true);
		boxEnemy.SetActive(value: true);
	}
}
