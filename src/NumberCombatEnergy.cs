/*
 * Shows or hides the in-level combat energy counter once, at Start. It then keeps the number
 * current through UIStatePlayInGame's change event. The counter is visible only when the combat
 * energy flag is open, the scene name contains Level, Protect or Bombarding, and the player has
 * passed level 3 or plays above the lowest difficulty.
 */
using MoreMountains.Tools;
using SkyGameKit;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class NumberCombatEnergy : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI txtNumberCombatEnergy;

	[SerializeField]
	private Image imgCombatEnergy;

	private string activeSceneName;

	private void Start()
	{
		activeSceneName = SceneManager.GetActiveScene().name;
		int currentDifficult = (int)Singleton<CampainLevelManager>.Instance.CurrentDifficult;
		if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
		{
			// Substring checks are case-sensitive, so any scene whose name contains one of these
			// words counts.
			if (activeSceneName.Contains("Level") || activeSceneName.Contains("Protect") || activeSceneName.Contains("Bombarding"))
			{
				// HighestLevel 2 on difficulty 0 hides the counter, while HighestLevel 2 on
				// difficulty 1 shows it.
				if (Singleton<CampainLevelManager>.Instance.HighestLevel > 3)
				{
					txtNumberCombatEnergy.gameObject.SetActive(true);
					imgCombatEnergy.gameObject.SetActive(true);
				}
				else if (currentDifficult > 0)
				{
					txtNumberCombatEnergy.gameObject.SetActive(true);
					imgCombatEnergy.gameObject.SetActive(true);
				}
				else
				{
					txtNumberCombatEnergy.gameObject.SetActive(false);
					imgCombatEnergy.gameObject.SetActive(false);
				}
			}
			else
			{
				txtNumberCombatEnergy.gameObject.SetActive(false);
				imgCombatEnergy.gameObject.SetActive(false);
			}
		}
		else
		{
			txtNumberCombatEnergy.gameObject.SetActive(false);
			imgCombatEnergy.gameObject.SetActive(false);
		}
		if (SgkSingleton<UIStatePlayInGame>.Instance != null)
		{
			// Start does not write the text, so the label keeps its scene value until the first
			// change event fires.
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeCombatEnergy += UpdateNumberCombatEnergy;
		}
	}

	private void OnDestroy()
	{
		if (SgkSingleton<UIStatePlayInGame>.Instance != null)
		{
			// Unsubscribing stops the event from calling into this object after it is destroyed.
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeCombatEnergy -= UpdateNumberCombatEnergy;
		}
	}

	private void UpdateNumberCombatEnergy()
	{
		txtNumberCombatEnergy.SetText("{0}", PersistentSingleton<GameStatistic>.Instance.combatEnergy);
	}
}
