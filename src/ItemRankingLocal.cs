/*
 * Fills one row of a looping pilot-rank list, one row per rank index. Init keeps the owning
 * UIRankingLocal so that SetItemData can compare the row's index with the user's current pilot
 * rank. The rank's icon, slot count, bonuses and name come from PilotRankSheet and the shared
 * sprite resources.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemRankingLocal : ScrollLoopItem
{
	public Image iconRanking;
	public GameObject[] iconSlotAircraftActive;

	public TextMeshProUGUI txtValueDamage;
	public TextMeshProUGUI txtValueHP;

	public TextMeshProUGUI txtIndex;
	public TextMeshProUGUI txtNameRank; // ten rank

	public GameObject hightLight;

	private UIRankingLocal uiRanking;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);
		this.uiRanking = input as UIRankingLocal;
	}

    public override void SetItemData(int itemIndex)
	{
		base.SetItemData(itemIndex);

		this.iconRanking.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[itemIndex];

		this.iconRanking.SetNativeSize();
		// The icon is reset to its sprite's native size first and then doubled, so setting the
		// row's data again does not keep growing it.
		this.iconRanking.rectTransform.sizeDelta *= 2f;

		int numberOfSlotCanUnlock = PilotRankSheet.Get(itemIndex).numberOfSlotCanUnlock;

		// Shows the first numberOfSlotCanUnlock slot icons and hides the rest; for example, a
		// value of 2 with four icons shows icons 0 and 1.
		for (int i = 0; i < iconSlotAircraftActive.Length; i++)
		{
			if (i < numberOfSlotCanUnlock)
				this.iconSlotAircraftActive[i].SetActive(true);
			else
				this.iconSlotAircraftActive[i].SetActive(false);
		}

		// The bonus ratios are fractions, so a ratio of 0.15 is shown as "+15%".
		txtValueDamage.SetText("+{0}%", (PilotRankSheet.Get(itemIndex).bonusDamageRatio * 100));
		txtValueHP.SetText("+{0}%", (PilotRankSheet.Get(itemIndex).bonusHpRatio * 100));

		txtIndex.SetText("{0}", (itemIndex + 1));
		txtNameRank.SetText(PilotRankSheet.Get(mItemDataIndex).name);

		// Only the row whose index equals pilotRank is highlighted, and every other index clears
		// the flag explicitly.
		if (itemIndex < uiRanking.userInfo.pilotRank)
			hightLight.SetActive(false);
		else if (itemIndex == uiRanking.userInfo.pilotRank)
			hightLight.SetActive(true);
		else
			hightLight.SetActive(false);
	}
}
