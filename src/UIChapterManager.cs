/*
 * Drives the chapter select screen. Start reads the chapter count and current chapter from
 * CampainLevelManager, sizes the scroll grid cells to the snap viewport, sets up snapping and
 * wires the game mode buttons. A UniRx observer re-runs GetInfoChapter whenever indexChapter
 * changes, which refreshes the chapter name, the chest animation, the star text and the chest
 * button's handler. The static fields positionLevelSelected and acceptFxStarLevel decide whether,
 * and where, a star effect plays when the screen starts. Update advances the scroll lerp every
 * frame.
 */
using System;
using Sirenix.OdinInspector;
using DG;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TMPro.Examples;
using MoreMountains.Tools;
using ZenveZa;
using UniRx;
using Spine.Unity;
using ScrollSnapExtension;

public class UIChapterManager : MonoBehaviour
{
    /// <summary>
    /// World position where the star effect spawns in SpawnStarCompleteLevel.
    /// </summary>
    public static Vector3 positionLevelSelected;
    public ScrollSnapWrap scrollWrap;
    public int indexChapter;
    public ItemChapterWrap[] itemChapters;
    [Header("UI")]
    public RectTransform groupButtonNavUIChapterManager;
    public Button btnCloseSelectChapter;
    public GameObject fxStarLevelObject;
    public RectTransform targetFxUIProfiler;
    public TextMeshProUGUI txtValueStarChapter;
    public Button btnOpenContainer;
    public SkeletonGraphic skeContainer;
    public TextMeshProUGUI txtNameChapter;

    [HideInInspector]
    public int maxCountChapter;
    [HideInInspector]
    public float posXMiddle = 1500;
    private PopupReceiveRewardContainer popupReward;
    private Tween tweenBoxChapter;
    /// <summary>
    /// Id passed to DOTween.Restart in OnEnable and ResetDetailChapter, so any tween registered
    /// under it plays again from the start.
    /// </summary>
    private const string TAG_TWEEN_BOX_CHAPTER = "ZoomBoxChapter";

    /// <summary>
    /// The star effect spawns only if this and CampainLevelManager.flagCompleteCampainLevel are
    /// both true at Start. Both are then cleared, so it plays at most once per completion.
    /// </summary>
    public static bool acceptFxStarLevel = false;
    [Header("Nav Game Mode")]
    public Button[] btnNavGameModes;
    [Header("Red Dot Notify - ModeGame")]
    public GameObject[] redDotNotifys;

    void Start()
    {
        maxCountChapter = Singleton<CampainLevelManager>.Instance.totalChapter.Length;
        btnCloseSelectChapter.onClick.AddListener(() => { Back(); });
        indexChapter = Singleton<CampainLevelManager>.Instance.CurrentChapter;
        // Polls indexChapter every frame and calls GetInfoChapter with the new value. AddTo ends
        // the subscription when this component is destroyed.
        this.ObserveEveryValueChanged(x => x.indexChapter).Subscribe(a => GetInfoChapter(a)).AddTo(this);
        itemChapters[0].tempIndexChapter = indexChapter;
        itemChapters[0].SetupUI();
        
        var rtSnap = scrollWrap.GetComponent<RectTransform>();
        var rectSnap = rtSnap.rect;
        var contentGrid = rtSnap.GetComponent<ScrollRect>().content.GetComponent<GridLayoutGroup>();
        // Each grid cell matches the viewport size, so one chapter fills the view.
        contentGrid.cellSize = new Vector2(rectSnap.width, rectSnap.height);
        posXMiddle = rectSnap.width * 3 / 2;

        // Called after the cell size is set, so snapping sees the resized cells.
        scrollWrap.SetupSnap();

        if (CampainLevelManager.flagCompleteCampainLevel && acceptFxStarLevel)
        {
            SpawnStarCompleteLevel();
        }
        // Cleared whether or not the effect spawned.
        CampainLevelManager.flagCompleteCampainLevel = false;
        acceptFxStarLevel = false;

        for (int j = 0; j < btnNavGameModes.Length; j++)
        {
            // Local copy so each lambda captures its own index, not the shared loop variable's
            // final value.
            var index = j;
            if (Fu.TH(index, 0, 1))
                btnNavGameModes[index].interactable = true;

            btnNavGameModes[index].onClick.AddListener(() =>
            {
                ZUIManager.Instance.OpenPopup("UI-GameMode");
                // The button index is cast to GameModeKind, so the button order must follow that
                // enum's order.
                ZUIManager.Instance.CurActivePopup.transform.FindInChildren("Panel")
                    .GetComponent<UIModeGame>().SetupUIGameMode((UIModeGame.GameModeKind)index);
            });
        }

        CheckRedDotNotifyModeGame();
    }

    void OnEnable()
    {
        DOTween.Restart(TAG_TWEEN_BOX_CHAPTER);
    }
    
    /// <summary>
    /// Red dots are only switched on here, never off. Index 0 is bombarding and index 1 is
    /// protection.
    /// </summary>
    private void CheckRedDotNotifyModeGame()
    {
        Singleton<BombardingLevelManager>.Instance.CheckBombarding();
        if (Singleton<BombardingLevelManager>.Instance.GetTurnRemain() > 0)
        {
            redDotNotifys[0].SetActive(true);
        }

        Singleton<ProtectionLevelManager>.Instance.CheckProtect();
        if (Singleton<ProtectionLevelManager>.Instance.GetTurnRemain() > 0)
        {
            redDotNotifys[1].SetActive(true);
        }
    }

    [Button]
    void SpawnStarCompleteLevel()
    {
        GameObject fxStarLevel = Instantiate(fxStarLevelObject);
        fxStarLevel.SetActive(true);
        fxStarLevel.transform.localScale = Vector3.one;
        fxStarLevel.transform.position = positionLevelSelected;
        // Rises 1 unit relative over 0.25s and waits 0.85s. It then flies to targetFxUIProfiler at
        // 25 units per second (speed-based) and is deactivated, not destroyed.
        fxStarLevel.transform.DOMoveY(1, 0.25f).SetRelative(true).OnComplete(() =>
        {
            DOVirtual.DelayedCall(0.85f, () =>
            {
                fxStarLevel.transform.DOMove(targetFxUIProfiler.transform.position, 25f).SetSpeedBased(true).OnComplete(() =>
                {
                    fxStarLevel.SetActive(false);
                });
            });
        });
    }

    /// <summary>
    /// The argument is a chapter index. When the chest is ready and claimed, only box 2 changes the
    /// view: the open animation and "Complete". When it is ready but unclaimed, the shake animation
    /// for box 0–2 plays and the button claims the chest. Otherwise the closed animation plays.
    /// </summary>
    void GetInfoChapter(int indexLevel)
    {
        CampainChapter chapterInfo = Singleton<CampainLevelManager>.Instance.GetCampainChapter(indexLevel);
        txtNameChapter.SetText(chapterInfo.name);
        // Handle treasure chest
        btnOpenContainer.onClick.RemoveAllListeners();
        if (chapterInfo.IsReadyOpenContainerSupply())
        {
            if (chapterInfo.IsClaimContainerSupply())
            {
                if (chapterInfo.GetCurrentContainerBox() == 2)
                {
                    skeContainer.AnimationState.SetAnimation(0, "open_idle8", false);
                    txtValueStarChapter.SetText("Complete");
                }
            }
            else
            {
                switch (chapterInfo.GetCurrentContainerBox())
                {
                    case 0:
                        skeContainer.AnimationState.SetAnimation(0, "shake_idle3", true);
                        break;
                    case 1:
                        skeContainer.AnimationState.SetAnimation(0, "shake_idle4", true);
                        break;
                    case 2:
                        skeContainer.AnimationState.SetAnimation(0, "shake_idle5", true);
                        break;
                    default:
                        break;
                }

                btnOpenContainer.onClick.AddListener(() =>
                {
                    OpenContainerSupply();
                    chapterInfo.ClaimContainerSupply();
                    // The claim is saved before the refresh, so the refresh reads the claimed
                    // state.
                    Singleton<CampainLevelManager>.Instance.SaveCampainChapter(indexLevel);
                    // Refreshes with the chapter currently shown, not the captured indexLevel.
                    GetInfoChapter(indexChapter);
                    PersistentSingleton<GameStatistic>.Instance.logForServer += "open chest " + ChestKind.CampaignChest;
                    PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                });
                // TMP fills {0} with the star value returned for the chest.
                txtValueStarChapter.SetText("<sprite=12>{0}/10", chapterInfo.GetStarToOpenNextContainer());
            }
        }
        else
        {
            switch (chapterInfo.GetCurrentContainerBox())
            {
                case 0:
                    skeContainer.AnimationState.SetAnimation(0, "close_idle6", true);
                    break;
                case 1:
                    skeContainer.AnimationState.SetAnimation(0, "close_idle7", true);
                    break;
                case 2:
                    skeContainer.AnimationState.SetAnimation(0, "close_idle8", true);
                    break;
                default:
                    break;
            }
            txtValueStarChapter.SetText("<sprite=12>{0}/10", chapterInfo.GetStarToOpenNextContainer());
        }
    }

    void Update()
    {
        // The scroll's interpolation advances once per frame.
        scrollWrap.UpdateLerp();
    }

    [Button]
    public void ResetDetailChapter()
    {
        // Every item resets its wrap index before the box tween restarts.
        foreach (var itemChapter in itemChapters)
        {
            itemChapter.ResetIndexWrap();
        }
        DOTween.Restart(TAG_TWEEN_BOX_CHAPTER);
    }

    public void Back()
    {
        ZUIManager.Instance.Back();
    }

    public void OpenPanelShop()
    {
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }

    public void OpenPanelShopEnergy()
    {
        ZUIManager.Instance.OpenPopup("UI-ShopEnergy");
    }

    void OpenContainerSupply()
    {
        ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
        // Cached on the first open, so later calls reuse the first popup's component.
        if (popupReward == null)
        {
            popupReward = ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>();
        }
        popupReward.ForceOpenShop(4, 1);
    }
}
