/*
 * Keeps the gold and gem labels in step with GameStatistic by subscribing to UIStatePlayInGame's
 * money and gem events. Each event rewrites the matching label from the stored total and turns
 * that label on if it is not active. Both handlers are removed in OnDestroy.
 */
using SkyGameKit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class NumberMoney : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI txtNumberGold;

	[SerializeField]
	private TextMeshProUGUI txtNumberGem;

	private string activeSceneName;

	private void Start()
	{
		if (SgkSingleton<UIStatePlayInGame>.Instance != null)
		{
			// The subscription happens only if the UIStatePlayInGame instance exists at Start;
			// otherwise the labels never update.
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeMoney += UpdateNumberGold;
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeGem += UpdateNumberGem;
		}
	}

	private void OnDestroy()
	{
		if (SgkSingleton<UIStatePlayInGame>.Instance != null)
		{
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeMoney -= UpdateNumberGold;
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeGem -= UpdateNumberGem;
		}
	}

	private void UpdateNumberGold()
	{
		txtNumberGold.SetText("{0}", PersistentSingleton<GameStatistic>.Instance.money);
		// The first change reveals a label that started hidden, so it appears only once a value
		// has been written.
		if (!txtNumberGold.gameObject.activeInHierarchy)
		{
			txtNumberGold.gameObject.SetActive(true);
		}
	}

	private void UpdateNumberGem()
	{
		txtNumberGem.SetText("{0}", PersistentSingleton<GameStatistic>.Instance.gem);
		if (!txtNumberGem.gameObject.activeInHierarchy)
		{
			txtNumberGem.gameObject.SetActive(true);
		}
	}
}
