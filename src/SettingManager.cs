/*
 * Binds the settings screen to SettingHandler. Awake attaches listeners that write each slider
 * change back, and OnEnable reloads every control from stored values each time the screen opens.
 * Music and sound also set PersistentAudioSettings volumes, vibration shows a coloured on or off
 * label, and the language box shows the current language's flag and name.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using I2.Loc;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
	[Header("Language Control")]
	public Popup popupSelectLanguage;
	public TextMeshProUGUI txtNameLang;
	public Image iconFlagLang;
	public Button btnOpenPopupLanguages;

	[Header("Vibration Control")]
	public TextMeshProUGUI txtNotifyVibration;
	public Slider sliderswtichVibration;

	[Header("Music")]
	public Slider music;
	public Transform[] MusicOn;
	[Header("Sound")]
	public Slider sound;
	public Transform[] SoundOn;
	[Header("Sensitive")]
	public Slider sensivity;

	[Header ("Scheme Control")]
	public Transform[] controlScheme;

	[Header ("Version")]
	public TextMeshProUGUI txtVersion;
	public TextMeshProUGUI txtCode;

	[Header("Resourses")]
	public Sprite[] sprIconFlags;
	public TextMeshProUGUI[] txtLanguages;

	private void Awake()
	{
		txtVersion.SetText(string.Format("v.{0}", Application.version));
		txtCode.SetText(AccountManager.Instance.Code.ToString());
		btnOpenPopupLanguages.onClick.AddListener(() =>
		{
			ZUIManager.Instance.OpenPopup(popupSelectLanguage);
		});
		music.onValueChanged.AddListener((float x) =>
		{
			ValueChangeMusic();
		});

		sound.onValueChanged.AddListener((float x) =>
		{
			ValueChangeSound();
		});

		sensivity.onValueChanged.AddListener((float x) =>
		{
			ValueChangeSensivity();
		});

		sliderswtichVibration.onValueChanged.AddListener((float x) =>
		{
			ValueChangeVibration();
		});
	}

	/// <summary>
	/// Setting slider values here can raise their onValueChanged listeners, which write the same
	/// values back to SettingHandler.
	/// </summary>
	private void OnEnable()
	{
		ChangeControlScheme ();
		ChangeMusic ();
		ChangeSound ();
		ChangeSensivity ();
		ChangeVibration();
		GetBoxSelectLanguage();
	}

	public void Back()
	{
		ZUIManager.Instance.Back();
	}

	public void BlockUIMenuManager(bool isActive)
	{
		UIMenuManager.Instance.BlockScrollMenu(isActive);
	}

	void ChangeControlScheme()
	{
		// controlType's numeric value picks which scheme marker is shown; ButtonConTrolScheme does
		// the same and also stores the new index.
		int index = (int)SettingHandler.Instance.controlType;
		for (int i = 0; i < controlScheme.Length; ++i) {
			controlScheme [i].gameObject.SetActive (i == index);
		}
	}

	public void ButtonConTrolScheme(int index)
	{
		for (int i = 0; i < controlScheme.Length; ++i)
		{
			controlScheme[i].gameObject.SetActive(i == index);
		}
		SettingHandler.Instance.ChangeControlType(index);
	}

	void ChangeMusic()
	{
		music.value = SettingHandler.Instance.music;
		for (int i = 0; i < MusicOn.Length; ++i)
		{
			// Indicators 0 through the slider value are lit, so a value of 3 lights four of them
			// and sets volume 0.3; a value of 0 still lights index 0.
			MusicOn[i].gameObject.SetActive(i <= music.value);
		}
		PersistentAudioSettings.MusicVolume = music.value/10;
	}

	public void ValueChangeMusic()
	{
		for (int i = 0; i < MusicOn.Length; ++i)
		{
			MusicOn[i].gameObject.SetActive(i <= music.value);
		}
		SettingHandler.Instance.ChangeMusic((int)music.value);
		PersistentAudioSettings.MusicVolume = music.value / 10;
	}

	void ChangeSound()
	{
		sound.value = SettingHandler.Instance.sound;
		for (int i = 0; i < SoundOn.Length; ++i)
		{
			SoundOn[i].gameObject.SetActive(i <= sound.value);
		}
		PersistentAudioSettings.MixerVolume = sound.value/10;
	}

	public void ValueChangeSound()
	{
		for (int i = 0; i < SoundOn.Length; ++i)
		{
			SoundOn[i].gameObject.SetActive(i <= sound.value);
		}
		SettingHandler.Instance.ChangeSound((int)sound.value);
		PersistentAudioSettings.MixerVolume = sound.value / 10;
	}

	void ChangeSensivity()
	{
		sensivity.value = SettingHandler.Instance.sensitive;
	}
	public void ValueChangeSensivity()
	{
		SettingHandler.Instance.ChangeSensitive((int)sensivity.value);
	}
	public void ChangeVibration()
	{
        // The switch slider is inverted: 0 means vibration on and 1 means off, and
        // ValueChangeVibration reads it the same way.
        if (SettingHandler.Instance.IsVibration)
        {
			sliderswtichVibration.value = 0;
			txtNotifyVibration.SetText("<color=#A4C621>" + ScriptLocalization.key_on + "</color>");
		}
        else
        {
			sliderswtichVibration.value = 1;
			txtNotifyVibration.SetText("<color=#C6212F>" + ScriptLocalization.key_off + "</color>");
		}
		
	}

	private void ValueChangeVibration()
	{
		if (sliderswtichVibration.value == 0)
        {
			txtNotifyVibration.SetText("<color=#A4C621>" + ScriptLocalization.key_on + "</color>");
			SettingHandler.Instance.ChangeVibration(true);
			MoreMountains.NiceVibrations.MMVibrationManager.Vibrate();
		}
       else
        {
			txtNotifyVibration.SetText("<color=#C6212F>" + ScriptLocalization.key_off + "</color>");
			SettingHandler.Instance.ChangeVibration(false);
		}
    }

	/// <summary>
	/// With a component, applies its language, picks the flag by its sibling index and takes the
	/// name from its second child, so the list order must match sprIconFlags. Without one, the
	/// saved I2 Language value, or the system language name if none is saved, is matched by
	/// substring against each known language; the first match sets flag and name from that index,
	/// and no match leaves the box unchanged.
	/// </summary>
	public void GetBoxSelectLanguage(SetLanguage component = null)
	{
		if (component != null)
		{
			component.ApplyLanguage();
			iconFlagLang.sprite = sprIconFlags[component.transform.GetSiblingIndex()];
			StartCoroutine(CoroutineDelaySetText(component.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text));
		}
		else
		{
			string langCodePlayerPrefs = PlayerPrefs.GetString("I2 Language");
			if (string.IsNullOrEmpty(langCodePlayerPrefs))
			{
				langCodePlayerPrefs = Application.systemLanguage.ToString();
			}
			for (int i = 0, n = LocalizationManager.GetAllLanguages().Count; i < n; i++)
			{
				if (langCodePlayerPrefs.Contains(LocalizationManager.GetAllLanguages()[i]))
				{
					iconFlagLang.sprite = sprIconFlags[i];
					txtNameLang.SetText(txtLanguages[i].text);
					break;
				}
			}
		}
	}

	IEnumerator CoroutineDelaySetText(string text)
	{
		// The name is written at the end of the frame, after ApplyLanguage has already run.
		yield return new WaitForEndOfFrame();
		txtNameLang.SetText(text);
	}

	public void OpenFacebook()
	{
		ZUIManager.Instance.OpenPopup("UI-CommunityFollow");
	}
}
