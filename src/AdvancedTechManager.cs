/*
 * Shows how many of each of four boosters the player owns, lets the player toggle each one on for
 * use, and sells two packs per booster for gems. Counts are copied from BoostHandler into two
 * arrays: defaultAdTech is the count shown on screen, lowered by one while a booster is toggled
 * on, and tempCounAdTech is the owned count used to decide whether a click toggles or opens the
 * buy popup. Start reads these values before drawing the icons and wiring the buttons, and a
 * per-index observer keeps the count labels in step with defaultAdTech. RefreshAdTech re-reads
 * BoostHandler and clears every toggle, but only after Start has finished.
 */
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class AdvancedTechManager : MonoBehaviour
{
    public TextMeshProUGUI txtDescriptionAdTech;

    public Button[] btnUseAdvancedTechs;
    public Image[] iconSelectTechs;
    public Image[] iconBuyAdvancedTechs;

    public TextMeshProUGUI[] txtCountAdvancedTechs;

    [Header("Popup Advanced Tech")]
    public Popup[] popupAdTechs;

    public TextMeshProUGUI[] txtValuePricePack0s;
    public TextMeshProUGUI[] txtValuePricePack1s;
    public Button[] buyAdTechPack0s;
    public Button[] buyAdTechPack1s;

    [Header("Popup Enough Gem")]
    public Popup popupEnoughGemAdTech;

    public Button btnOpenShopAdTech;

    /// <summary>
    /// Both arrays have a fixed size of four, so btnUseAdvancedTechs and every other per-booster
    /// array in Start must not hold more than four entries.
    /// </summary>
    private int[] defaultAdTech = new int[4];
    private int[] tempCounAdTech = new int[4];
    private bool[] flagUseAdvanceTech;
    private bool isSetupDone;

    private void Start()
    {
        GetValueDefault();
        RefeshUI();
        btnOpenShopAdTech.onClick.AddListener(() =>
        {
            OpenPopupEnoughGem();
        });

        int numAvTech = btnUseAdvancedTechs.Length;
        for (int index = 0; index < numAvTech; index++)
        {
            // Copying the loop index gives each observer and click handler its own index instead
            // of the loop variable's final value.
            int indexTemp = index;
            // ObserveEveryValueChanged checks the value each frame, so toggling or buying updates
            // the label without an explicit call. For example, 150 shows "99+", 3 shows "3", and 0
            // or any negative value shows "0".
            this.ObserveEveryValueChanged(x => x.defaultAdTech[indexTemp])
            .Subscribe(value =>
            {
                if (value > 0)
                {
                    if (value > 99)
                    {
                        txtCountAdvancedTechs[indexTemp].SetText("99+");
                    }
                    else
                    {
                        txtCountAdvancedTechs[indexTemp].SetText("{0}", value);
                    }
                }
                else
                {
                    txtCountAdvancedTechs[indexTemp].SetText("{0}", 0);
                }
            })
            .AddTo(this);

            btnUseAdvancedTechs[indexTemp].onClick.AddListener(() =>
            {
                SelectAdvancedTech(indexTemp);
            });

            buyAdTechPack0s[indexTemp].onClick.AddListener(() =>
            {
                BuyAdTechPackOne(indexTemp);
            });

            buyAdTechPack1s[indexTemp].onClick.AddListener(() =>
            {
                BuyAdTechPackTwo(indexTemp);
            });
        }

        for (int i = 0; i < numAvTech; i++)
        {
            int indexTemp = i;
            var boostInfo = Singleton<BoostHandler>.Instance.GetBoost((BoosterKind)indexTemp);

            // The localized template's placeholders become format slots {0} and {1}, which SetText
            // fills with the pack size and its gem price.
            txtValuePricePack0s[indexTemp].SetText(ScriptLocalization.adTech_buy_pack.Replace("%{number_1}", "{0}").Replace("%{number_2}", "{1}  <sprite=3>"), boostInfo.numberOfBoostCanBuy[0], boostInfo.gemToBuy[0]);
            txtValuePricePack1s[indexTemp].SetText(ScriptLocalization.adTech_buy_pack.Replace("%{number_1}", "{0}").Replace("%{number_2}", "{1}  <sprite=3>"), boostInfo.numberOfBoostCanBuy[1], boostInfo.gemToBuy[1]);
        }

        // Until this flag is set, RefreshAdTech does nothing, because the arrays and labels are
        // not ready yet.
        isSetupDone = true;
    }

    private void RefeshUI()
    {
        for (int i = 0; i < btnUseAdvancedTechs.Length; i++)
        {
            // A fade with zero duration sets alpha at once. Select icons always start hidden, and
            // the buy icon shows only when the shown count is zero or less.
            iconSelectTechs[i].DOFade(0, 0);
            if (defaultAdTech[i] > 0)
            {
                iconBuyAdvancedTechs[i].DOFade(0, 0);
            }
            else
            {
                iconBuyAdvancedTechs[i].DOFade(1, 0);
            }
        }
    }

    private void GetValueDefault()
    {
        for (int i = 0; i < 4; i++)
        {
            int indexTemp = i;
            var boostInfo = Singleton<BoostHandler>.Instance.GetBoost((BoosterKind)indexTemp);

            defaultAdTech[indexTemp] = boostInfo.numberOfBoost;
            tempCounAdTech[indexTemp] = boostInfo.numberOfBoost;
        }

        // Replacing the array clears every toggle, so after a refresh no booster is marked as in
        // use.
        flagUseAdvanceTech = new bool[4];
    }

    public void RefreshAdTech()
    {
        if (isSetupDone)
        {
            txtDescriptionAdTech.SetText(string.Empty);
            GetValueDefault();
            RefeshUI();
        }
    }

    private void SelectAdvancedTech(int index)
    {
        // Uses the owned count rather than the shown count, so a booster toggled on from 1 (shown
        // 0) can still be toggled off.
        if (tempCounAdTech[index] == 0)
        {
            ZUIManager.Instance.OpenPopup(popupAdTechs[index]);
        }
        else if (tempCounAdTech[index] > 0)
        {
            // With an owned count of 3, the first click sets the flag, shows the select icon and
            // lowers the shown count to 2. A second click restores 3. BoostHandler.ChooseBoost is
            // called on both clicks.
            flagUseAdvanceTech[index] = !flagUseAdvanceTech[index];
            if (flagUseAdvanceTech[index])
            {
                iconSelectTechs[index].DOFade(1, 0);
                defaultAdTech[index]--;
            }
            else
            {
                iconSelectTechs[index].DOFade(0, 0);
                defaultAdTech[index]++;
            }

            Singleton<BoostHandler>.Instance.ChooseBoost((BoosterKind)index);
        }

        // The description is set even when the buy popup opened, because this switch runs after
        // either branch.
        switch (index)
        {
            case (int)BoosterKind.RefinedAmmo:
                {
                    txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_damage.Replace("%{number}", "25"));
                }
                break;

            case (int)BoosterKind.RefinedGun:
                {
                    txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_rating.Replace("%{number}", "25"));
                }
                break;

            case (int)BoosterKind.SystemOverclocking:
                {
                    txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_skill.Replace("%{number}", "25"));
                }
                break;

            case (int)BoosterKind.BackUpFuel:
                {
                    txtDescriptionAdTech.SetText(ScriptLocalization.adTech_des_hp.Replace("%{number}", "25"));
                }
                break;
        }
    }

    public void BuyAdTechPackOne(int index)
    {
        BoosterKind kind = (BoosterKind)index;
        var boostInfo = Singleton<BoostHandler>.Instance.GetBoost(kind);
        // CheckEnoughGemPack also deducts the gems, so boosts are added only after payment
        // succeeded. On failure the not-enough-gem popup opens and nothing else changes.
        if (!CheckEnoughGemPack(Singleton<GameUnitWrapper>.Instance.Gem, boostInfo.gemToBuy[0]))
        {
            ZUIManager.Instance.OpenPopup(popupEnoughGemAdTech);
            return;
        }

        boostInfo.AddBoostNumber(boostInfo.numberOfBoostCanBuy[0]);

        // Both counts are reloaded from BoostHandler after the purchase, so the label observer
        // picks up the new total.
        defaultAdTech[index] = boostInfo.numberOfBoost;
        tempCounAdTech[index] = boostInfo.numberOfBoost;

        iconBuyAdvancedTechs[index].DOFade(0, 0);

        ZUIManager.Instance.Back();

        // The purchase is appended to the statistics log before UpdateToServer sends it.
        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + boostInfo.gemToBuy[0] + ", Booster +" + boostInfo.numberOfBoostCanBuy[0] + " " + kind.ToString() + " buy booster";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
    }

    public void BuyAdTechPackTwo(int index)
    {
        BoosterKind kind = (BoosterKind)index;
        var boostInfo = Singleton<BoostHandler>.Instance.GetBoost(kind);
        // Same flow as BuyAdTechPackOne, but uses the second entry of the price and pack-size
        // arrays.
        if (!CheckEnoughGemPack(Singleton<GameUnitWrapper>.Instance.Gem, boostInfo.gemToBuy[1]))
        {
            ZUIManager.Instance.OpenPopup(popupEnoughGemAdTech);
            return;
        }

        boostInfo.AddBoostNumber(boostInfo.numberOfBoostCanBuy[1]);

        defaultAdTech[index] = boostInfo.numberOfBoost;
        tempCounAdTech[index] = boostInfo.numberOfBoost;

        iconBuyAdvancedTechs[index].DOFade(0, 0);

        ZUIManager.Instance.Back();

        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + boostInfo.gemToBuy[1] + ", Booster +" + boostInfo.numberOfBoostCanBuy[1] + " " + kind.ToString() + " buy booster";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
    }

    private bool CheckEnoughGemPack(int gemCurrent, int gemCheck)
    {
        // Checks and spends in one step. For example, with 100 gems and a price of 80, it deducts
        // 80 and returns true. With 50 gems it returns false and deducts nothing.
        if (gemCurrent >= gemCheck)
        {
            Singleton<GameUnitWrapper>.Instance.MinusGem(gemCheck);
            return true;
        }

        return false;
    }

    private void OpenPopupEnoughGem()
    {
        // Backs out of the current popup before opening the shop. CurActivePopup is then expected
        // to be the shop panel, whose tab is forced to 3.
        ZUIManager.Instance.Back();
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }

    public void Back()
    {
        ZUIManager.Instance.Back();
    }
}
