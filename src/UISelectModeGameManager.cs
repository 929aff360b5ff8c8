/*
 * Drives the popup that starts a campaign level. Open writes the level title and energy cost and
 * sets up the play button from the level's state. A tap plays at once under the subscription, or
 * only after the energy cost is paid. The popup also enables or disables play whenever a
 * difficulty is chosen, and on its first frame it may point a pending tutorial step at the play
 * button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Doozy.Engine.Extensions;
using I2.Loc;
using MoreMountains.Tools;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UISelectModeGameManager : Popup
{
    public DifficultyLevelManager difficultyLevelManager;
    public RewardLevelManager rewardChapterManager;
    public AdvancedTechManager advancedTechManager;
    public TextMeshProUGUI txtNameLevel;

    [Header("UI Play Game")] public TextMeshProUGUI txtBtnPlayGame;
    public UnityEngine.UI.Button btnPlayGame;
    public TextMeshProUGUI txtEnergyNeedToPlay;

    public override void Awake()
    {
        base.Awake();
        StartCoroutine(SetupForceTutorial());
        CampainLevelManager.OnChooseDifficult += EventChooseDifficult;
    }

    /// <summary>
    /// Waits to the end of the first frame, then handles at most one tutorial flag with value 1 and
    /// moves it to 2, so it fires only once.
    /// </summary>
    private IEnumerator SetupForceTutorial()
    {
        yield return new WaitForEndOfFrame();
        if (PlayerPrefs.GetInt("1945_TUTORIAL_1", 0) == 1)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_1", 2);
            Singleton<TutorialSystem>.Instance.ForceChangeTargetDynamic(btnPlayGame);
        }
        else if (PlayerPrefs.GetInt("1945_TUTORIAL_2", 0) == 1)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_2", 2);
            Singleton<TutorialSystem>.Instance.ForceChangeTargetDynamic(btnPlayGame);
        }
    }

    private void OnDestroy()
    {
        CampainLevelManager.OnChooseDifficult -= EventChooseDifficult;
    }

    private void EventChooseDifficult(CampainLevel arg1, LevelRewardInfo arg2)
    {
        // Play is enabled only when the level state is at least 1 and its highest difficulty
        // reaches the selected difficulty index.
        SwitchButtonPlayInteractable((int)arg1.state >= 1 &&
                                     (int)arg1.HighestDifficult() >= difficultyLevelManager.tempIndexDifficulty);
    }

    public override void Open()
    {
        base.Open();
        SetupPopupPlayGame();
    }

    private void SetupPopupPlayGame()
    {
        // The localized "%{number}" placeholder is replaced with TMP's "{0}" so SetText can insert
        // the 1-based level number, so CurrentLevel 4 shows 5.
        txtNameLevel.SetText(ScriptLocalization.ui_playgame_title.Replace("%{number}", "{0}"),
            (Singleton<CampainLevelManager>.Instance.CurrentLevel + 1));
        switch (Singleton<CampainLevelManager>.Instance.CurrentDifficult)
        {
            case DifficultKind.Easy:
                txtEnergyNeedToPlay.SetText(ScriptLocalization.key_play + " <sprite=1>{0}",
                    EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel +1 ).numberUse_Easy);
                break;
            case DifficultKind.Medium:
                txtEnergyNeedToPlay.SetText(ScriptLocalization.key_play + " <sprite=1>{0}",
                    EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel +1 ).numberUse_Medium);
                break;
            case DifficultKind.Hard:
                txtEnergyNeedToPlay.SetText(ScriptLocalization.key_play + " <sprite=1>{0}",
                    EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel +1 ).numberUse_Hard);
                break;
        }

        var state = Singleton<CampainLevelManager>.Instance.GetLevelInfo(
            Singleton<CampainLevelManager>.Instance.CurrentLevel,
            Singleton<CampainLevelManager>.Instance.CurrentDifficult).Item1.state;
        // Levels in any other state get a disabled button and keep whatever listener they had
        // before.
        if (state == LevelStateData.Unlocked || state == LevelStateData.Passed)
        {
            SwitchButtonPlayInteractable(true);
            // Open can run many times, so the old listener is removed to stop one tap from
            // charging energy twice.
            btnPlayGame.onClick.RemoveAllListeners();
            btnPlayGame.onClick.AddListener(() =>
            {
                if (SubscriptionOfferWrapper.IsInSubscription("PremiumStatusSubscription"))
                {
                    ActiveCurrentSceneLevel();
                }
                else
                {
                    // The cost is read again at tap time, so it follows the difficulty selected at
                    // that moment; for any other difficulty it stays 0.
                    var energyUseToPlay = 0;
                    switch (Singleton<CampainLevelManager>.Instance.CurrentDifficult)
                    {
                        case DifficultKind.Easy:
                            energyUseToPlay = EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Easy;
                            break;
                        case DifficultKind.Medium:
                            energyUseToPlay = EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Medium;
                            break;
                        case DifficultKind.Hard:
                            energyUseToPlay = EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Hard;
                            break;
                    }
                    // The level starts and the spend is logged only when MinusEnergy succeeds;
                    // otherwise the energy shop opens.
                    if (Singleton<GameUnitWrapper>.Instance.MinusEnergy(energyUseToPlay))
                    {
                        ActiveCurrentSceneLevel();
                        PersistentSingleton<GameStatistic>.Instance.logForServer +=
                            "ENERGY -" + energyUseToPlay +" play cp " + (Singleton<CampainLevelManager>.Instance.CurrentLevel + 1) + ", ";
                    }
                    else
                    {
                        OpenPanelShopEnergy();
                    }
                }
            });
        }
        else
        {
            SwitchButtonPlayInteractable(false);
        }

        difficultyLevelManager.SetupActiveDifficulty();
    }

    private void ActiveCurrentSceneLevel()
    {
        // Scene names are 1-based, so CurrentLevel 4 loads "Level5".
        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation(
            "Level" + (Singleton<CampainLevelManager>.Instance.CurrentLevel + 1));
        Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.ForFreedom, 1);
        FalconFirebaseLogger.LevelStart(
            GameDataInfo.ConvertToFireBaseDifficult(Singleton<CampainLevelManager>.Instance.CurrentDifficult),
            Singleton<CampainLevelManager>.Instance.CurrentLevel + 1);
        PersistentSingleton<GameStatistic>.Instance.isFirstTimeOpen = true;
    }

    public void SwitchButtonPlayInteractable(bool state)
    {
        btnPlayGame.interactable = state;
        if (state)
        {
            // The label takes the button's own normal or disabled tint, so it matches the button's
            // state.
            txtBtnPlayGame.color = btnPlayGame.colors.normalColor;
        }
        else
        {
            txtBtnPlayGame.color = btnPlayGame.colors.disabledColor;
        }
    }

    public void Back()
    {
        ZUIManager.Instance.Back();
    }

    private void BlockUIMenuManager(bool isActive)
    {
        Singleton<UIMenuManager>.Instance.BlockScrollMenu(isActive);
    }

    public void OpenPanelShop()
    {
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        // Reads CurActivePopup right after opening, so the shop must become the active popup
        // during OpenPopup; it then opens shop tab 3.
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }

    public void OpenPanelShopEnergy()
    {
        ZUIManager.Instance.OpenPopup("UI-ShopEnergy");
    }
}
