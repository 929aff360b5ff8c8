/*
 * Shows or hides the ring counter once, at Start, then updates it from UIStatePlayInGame's ring
 * event. It follows the same rule as the combat energy counter, except that it is gated by
 * XmasEventManager.IsInEvent. The scene name must contain Level, Protect or Bombarding, and the
 * player must have passed level 3 or play above the lowest difficulty.
 */
using MoreMountains.Tools;
using SkyGameKit;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class NumberRing : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI txtNumberRing;

	[SerializeField]
	private Image imgRing;

	private string activeSceneName;

	private void Start()
	{
		activeSceneName = SceneManager.GetActiveScene().name;
		int currentDifficult = (int)Singleton<CampainLevelManager>.Instance.CurrentDifficult;
		if (Singleton<XmasEventManager>.Instance.IsInEvent())
		{
			if (activeSceneName.Contains("Level") || activeSceneName.Contains("Protect") || activeSceneName.Contains("Bombarding"))
			{
				// Past level 3 always shows the counter; otherwise any difficulty above 0 shows
				// it, and difficulty 0 hides it.
				if (Singleton<CampainLevelManager>.Instance.HighestLevel > 3)
				{
					txtNumberRing.gameObject.SetActive(true);
					imgRing.gameObject.SetActive(true);
				}
				else if (currentDifficult > 0)
				{
					txtNumberRing.gameObject.SetActive(true);
					imgRing.gameObject.SetActive(true);
				}
				else
				{
					txtNumberRing.gameObject.SetActive(false);
					imgRing.gameObject.SetActive(false);
				}
			}
			else
			{
				txtNumberRing.gameObject.SetActive(false);
				imgRing.gameObject.SetActive(false);
			}
		}
		else
		{
			imgRing.gameObject.SetActive(false);
			txtNumberRing.gameObject.SetActive(false);
		}
		if (SgkSingleton<UIStatePlayInGame>.Instance != null)
		{
			// The text is written only when OnChangeRing fires, so Start leaves the scene's
			// placeholder value in place.
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeRing += UpdateNumberRing;
		}
	}

	private void OnDestroy()
	{
		if (SgkSingleton<UIStatePlayInGame>.Instance != null)
		{
			// Removes the handler so the event does not reach a destroyed label.
			SgkSingleton<UIStatePlayInGame>.Instance.OnChangeRing -= UpdateNumberRing;
		}
	}

	private void UpdateNumberRing()
	{
		txtNumberRing.SetText("{0}", PersistentSingleton<GameStatistic>.Instance.ring);
	}
}
