/*
 * Row of a looping scroll list that also shows its one-based rank.
 */
using TMPro;

public class ItemRankingPVP : ScrollLoopItem
{
	public TextMeshProUGUI txtSTT;

	public override void SetItemData(int itemIndex)
	{
		base.SetItemData(itemIndex);
		// The zero-based index is shifted so that index 0 displays as 1.
		txtSTT.SetText("{0}", itemIndex + 1);
	}
}
