/*
 * Drives the continue-or-end choice during the combat event: a popup offers to spend event energy,
 * and a second popup offers gems instead. The outcome either re-equips the player or ends the
 * fight. The isContinuePlay flag is set by the purchase handlers and read by the DelayTurnOff
 * methods, which resume time and then branch on it.
 */
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using DG.Tweening;
using SkyGameKit;
using UnityEngine;
using UnityEngine.UI;

public class CombatEventController : Singleton<CombatEventController>
{
    /// <summary>
    /// Per-part snapshots whose currentHp is written into the boss part with the same id on
    /// EndFight and on app pause; entries whose id matches no boss part are skipped.
    /// </summary>
    public List<CombatEventManager.EnemyInBossInfo> listCombatGunStock = new List<CombatEventManager.EnemyInBossInfo>();

    [SerializeField] private GameObject popupEnergy;
    [SerializeField] private GameObject popupGem;
    [SerializeField] private GameObject notEnoughGem;

    /// <summary>
    /// Set only by a successful energy or gem purchase and cleared once used, so a popup closed
    /// without buying falls through to the die-and-end path.
    /// </summary>
    private bool isContinuePlay;

    public Action playerDieCombatEvent = () => { };

    void Start()
    {
        isContinuePlay = false;
    }

    //In Energy
    public void ShowPopUpUseEnergy()
    {
        popupEnergy.SetActive(true);
        // Game time stays frozen through the gem popup as well, until a DelayTurnOff method sets
        // it back to 1.
        Time.timeScale = 0;
        DOTween.Play("MoveIn_EventEnergy");
    }

    public void ExitPopUpEnergy()
    {
        DOTween.Play("MoveOut_EventEnergy");
    }

    public void DelayTurnOffEnergy()
    {
        Time.timeScale = 1;
        popupEnergy.SetActive(false);
        
        if (isContinuePlay)
        {
            SpawnPlayer.Instance.ActiveCombatEventEquipment();
            isContinuePlay = false;
        }
        else
        {
            playerDieCombatEvent.Invoke();
            this.Delay(4, () => { EndFight(); });
        }
    }

    public void UserEnergy()
    {
        // FightBoss deducts energy only when enough is held. On failure the energy popup is
        // switched off directly, without its move-out tween, and the gem popup takes over.
        if (Singleton<CombatEventManager>.Instance.FightBoss())
        {
            isContinuePlay = true;
            ExitPopUpEnergy();
        }
        else
        {
            ShowPopUpUseGemBuyEnergy();
            popupEnergy.SetActive(false);
        }
    }
    
    //Use Gem Buy Energy
    public void ShowPopUpUseGemBuyEnergy()
    {
        popupGem.SetActive(true);
        DOTween.Play("MoveIn_EventGem");
    }

    public void ExitPopUpGem()
    {
        DOTween.Play("MoveOut_EventGem");
    }

    public void DelayTurnOffGem()
    {
        popupGem.SetActive(false);
        Time.timeScale = 1;

        if (isContinuePlay)
        {
            SpawnPlayer.Instance.ActiveCombatEventEquipment();
            isContinuePlay = false;
        }
        else
        {
            playerDieCombatEvent.Invoke();
            this.Delay(4, () => { EndFight(); });
        }
    }

    public void ClickBuyEnergy()
    {
        // On failure the gem popup stays open and isContinuePlay stays false.
        if (GameUnitWrapper.Instance.MinusGem(CombatEventManager.number_of_gem_use_to_buy_energy))
        {
            isContinuePlay = true;
            ExitPopUpGem();
        }
        else
        {
            notEnoughGem.SetActive(true);
        }
    }

    public void EndFight()
    {
        int count = Singleton<CombatEventController>.Instance.listCombatGunStock.Count;
        for (int i = 0; i < count; i ++)
        {
            for (int j = 0; j < Singleton<CombatEventManager>.Instance.CombatEventBoss.listEnemies.Count; j++)
            {
                if (Singleton<CombatEventManager>.Instance.CombatEventBoss.listEnemies[j].id == listCombatGunStock[i].id)
                {
                    Singleton<CombatEventManager>.Instance.ChangeHpGunStock(j, listCombatGunStock[i].currentHp);
                    break;
                }
            }
        }
        // Adds the gems counted in GameStatistic, lets the manager save the boss state, then
        // returns to the Menu scene.
        Singleton<GameUnitWrapper>.Instance.AddGem(PersistentSingleton<GameStatistic>.Instance.gem);
        Singleton<CombatEventManager>.Instance.EndFight();
        AutoNextMenu.keyMenu = 3;
        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Menu");
    }

    void OnApplicationPause(bool pause)
    {
        // On pause only the hp sync and the manager's EndFight run, so progress is saved without
        // awarding gems or changing scene.
        if (pause)
        {
            int count = Singleton<CombatEventController>.Instance.listCombatGunStock.Count;
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < Singleton<CombatEventManager>.Instance.CombatEventBoss.listEnemies.Count; j++)
                {
                    if (Singleton<CombatEventManager>.Instance.CombatEventBoss.listEnemies[j].id == listCombatGunStock[i].id)
                    {
                        Singleton<CombatEventManager>.Instance.ChangeHpGunStock(j, listCombatGunStock[i].currentHp);
                        break;
                    }
                }
            }
            Singleton<CombatEventManager>.Instance.EndFight();
        }
    }
}
