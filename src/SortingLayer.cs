/*
 * Switches a sprite between two sorting orders and tags tagBox Enemy when above, Default when
 * below. The renderer is fetched on enable, so Below and Above need that first.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour
{
	[SerializeField]
	public int SortingLayerBelow;

	[SerializeField]
	public int SortingLayerAbove = 1;

	private SpriteRenderer spriteRenderer;

	public GameObject tagBox;

	private void OnEnable()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void Below()
	{
		spriteRenderer.sortingOrder = SortingLayerBelow;
		tagBox.tag = "Default";
	}

	public void Above()
	{
		spriteRenderer.sortingOrder = SortingLayerAbove;
		tagBox.tag = "Enemy";
	}
}
