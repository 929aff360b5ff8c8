using SkyGameKit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Gold and gem counters that refresh on change events from the in-game UI state.
/// </summary>
public class NumberMoney : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI txtNumberGold;

	[SerializeField]
	private TextMeshProUGUI txtNumberGem;

	private string activeSceneName;

	private void Start()
	{
		// Skips subscription when no in-game UI state exists; OnDestroy checks the same way before
		// removing.
		if ((Object)SgkSingleton<UIStatePlayInGame>.Instance != (Object)null)
		{
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeMoney += UpdateNumberGold;
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeGem += UpdateNumberGem;
		}
	}

	private void OnDestroy()
	{
		if ((Object)SgkSingleton<UIStatePlayInGame>.Instance != (Object)null)
		{
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeMoney -= UpdateNumberGold;
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeGem -= UpdateNumberGem;
		}
	}

	private void UpdateNumberGold()
	{
		txtNumberGold.SetText("{0}", (float)PersistentSingleton<GameStatistic>.Instance.money);
		// A counter hidden in the scene becomes visible on its first change.
		if (!((Component)txtNumberGold).gameObject.activeInHierarchy)
		{
			((Component)txtNumberGold).gameObject.SetActive(true);
		}
	}

	private void UpdateNumberGem()
	{
		txtNumberGem.SetText("{0}", (float)PersistentSingleton<GameStatistic>.Instance.gem);
		if (!((Component)txtNumberGem).gameObject.activeInHierarchy)
		{
			((Component)txtNumberGem).gameObject.SetActive(true);
		}
	}
}
