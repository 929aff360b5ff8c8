/*
 * Runs a two-pack shop that trades gems for energy and builds the pack labels and the recovery
 * timer text from localized templates. Start wires both buy buttons. Each one checks the gem
 * balance, then grants energy, takes the gems and sends a log line to the server, or else opens
 * the not-enough-gem popup. That popup's button leads on to the main shop. OnEnable rebuilds the
 * texts each time the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using MoreMountains.Tools;

public class PanelShopEnergy : MonoBehaviour
{
	public Popup shopEnergy;

	public Button btnBuyPack0;
	public Button btnBuyPack1;

	[Header("Popup Enough Gem")]
	public Button btnOpenShop;
	public Popup notEnoughGem;

	public ClockCountWithoutRestartNewDay txtTimer;

	//share variable
	private int energyPack0 = 30;
	private int energyPack1 = 100;
	private int gemPack0 = 10;
	private int gemPack1 = 30;

	void Start()
	{
		btnBuyPack0.onClick.AddListener(() => {
			if (Singleton<GameUnitWrapper>.Instance.Gem >= gemPack0)
			{
				Singleton<GameUnitWrapper>.Instance.AddEnergy(energyPack0);
				Singleton<GameUnitWrapper>.Instance.MinusGem(gemPack0);

				PersistentSingleton<GameStatistic>.Instance.logForServer += $"Gem -{gemPack0}, ENERGY +{energyPack0} buy energy 1";
				PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
			}
			else
			{
				ZUIManager.Instance.OpenPopup(notEnoughGem);
			}
		});

		btnBuyPack1.onClick.AddListener(() => {
			if (Singleton<GameUnitWrapper>.Instance.Gem >= gemPack1)
			{
				Singleton<GameUnitWrapper>.Instance.AddEnergy(energyPack1);
				Singleton<GameUnitWrapper>.Instance.MinusGem(gemPack1);

				PersistentSingleton<GameStatistic>.Instance.logForServer += $"Gem -{gemPack1}, ENERGY +{energyPack1} buy energy 2";
				PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
			}
			else
			{
				ZUIManager.Instance.OpenPopup(notEnoughGem);
			}
		});

		btnOpenShop.onClick.AddListener(() => {
			ZUIManager.Instance.Back(); // close own 
			ZUIManager.Instance.Back(); // close shop energy
			ZUIManager.Instance.OpenPopup("UI-PanelShop");
			ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);//3 is tab left icon gem
		});
	}

	void OnEnable()
	{
		ChangeFormatTimerRecoveryDogTag();
	}

	public void Back()
	{
		ZUIManager.Instance.Back();
	}
	public void BlockUIMenuManager(bool isActive)
	{
		Singleton<UIMenuManager>.Instance.BlockScrollMenu(isActive);
	}

	void ChangeFormatTimerRecoveryDogTag()
    {
		string format = LocalizationManager.GetTermTranslation("shop_dogtag_pack");
		// The placeholders become TextMeshPro format slots: {0} takes the energy amount, {1} takes
		// the gem price, and the icon tokens become inline sprite tags.
		format = format.Replace("%{number_dogtag}", "  {0}  ").Replace("%{number_gem}", " {1} ").Replace("%{icon_dogtag}", "<sprite=1>").Replace("%{icon_gem}", " <sprite=3>");
		btnBuyPack0.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(format, energyPack0, gemPack0);
		btnBuyPack1.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(format, energyPack1, gemPack1);

		// The timer template gets two zero-padded fields, so the values 5 and 7 render as 05:07.
		txtTimer.textTimeFormat = LocalizationManager.GetTermTranslation("shop_energy_recovery").Replace("%{time}", "{0:00}:{1:00}");
		txtTimer.textWhenFullEnergy = LocalizationManager.GetTermTranslation("shop_dogtag_status_full");
	}
}
