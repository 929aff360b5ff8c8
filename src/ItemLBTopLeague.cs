/*
 * Fills one row of the top-league leaderboard list from a FakeUserLeaderboardInfo entry and can
 * open a profile popup for it. Init stores the owning UIScrollViewLBTopLeague. Its dataFakeUsers
 * list supplies the row in SetItemData, and its uiLeaderboard holds the shared rank and movement
 * sprites. SetItemData keeps the chosen entry in fakeUserData, so OpenProfiler shows whichever
 * entry was bound last. Init must run before SetItemData.
 */
using DG.Tweening;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <c>ItemLBTopLeague</c>
/// Class responsible for the full leaderboard item by ranking
/// </summary>
public class ItemLBTopLeague : ScrollLoopItem
{
    public GameObject objectBGIsUser;//0

    public TextMeshProUGUI txtSTT;//1 - Rank > 3

    public Image iconSTT;//2 rank 1 - 3

    public Image iconAvatar;//3

    public Image iconRankPilot;//4

    public Text txtNamePilot;//5

    public TextMeshProUGUI txtCurrentLeaderboardPilot;//6

    public TextMeshProUGUI txtOffsetLeaderboard;//7

    public Image iconLeaderboardUpOrDown;//8

    UIScrollViewLBTopLeague uIGlobalLeaderboard;

    FakeUserLeaderboardInfo fakeUserData;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);

        // The 'as' cast gives null for any other manager type, so this item only works inside a
        // UIScrollViewLBTopLeague.
        uIGlobalLeaderboard = input as UIScrollViewLBTopLeague;
    }

    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);

        fakeUserData = uIGlobalLeaderboard.dataFakeUsers[mItemDataIndex];

        // Ranks 1 to 3 show a medal sprite instead of text, at index rank minus one: rank 2 picks
        // sprIconSTTs[1], so the array needs at least three entries.
        if (fakeUserData.leaderboardRank < 4)
        {
            txtSTT.gameObject.SetActive(false);

            iconSTT.gameObject.SetActive(true);
            iconSTT.sprite = uIGlobalLeaderboard.uiLeaderboard.sprIconSTTs[fakeUserData.leaderboardRank - 1];

            iconSTT.SetNativeSize();
            // The sprite is shown at three times its native pixel size. SetNativeSize first resets
            // the rect, so the scaling does not compound when the same item is bound again.
            iconSTT.rectTransform.sizeDelta *= 3;

        }
        else
        {
            txtSTT.gameObject.SetActive(true);
            iconSTT.gameObject.SetActive(false);

            txtSTT.SetText("{0}", fakeUserData.leaderboardRank);
        }

        iconAvatar.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteAvatarPilots[fakeUserData.avatarIndex];
        iconAvatar.SetNativeSize();
        iconAvatar.rectTransform.sizeDelta *= 1.5f;

        iconRankPilot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[fakeUserData.pilotRank];
        iconRankPilot.SetNativeSize();
        iconRankPilot.rectTransform.sizeDelta *= 1.5f;

        txtNamePilot.text = fakeUserData.name;

        // Scores above 99999 are shown as capped text; for example, 123456 becomes '99999+'.
        txtCurrentLeaderboardPilot.SetText(fakeUserData.score > 99999 ? "99999+" : fakeUserData.score.ToString());

        if (fakeUserData.isUser)
        {
            objectBGIsUser.SetActive(true);
        }
        else
        {
            objectBGIsUser.SetActive(false);
        }

        //Rank State
        switch (fakeUserData.rankState)
        {
            // The arrow's Y position is set with a zero-duration tween: 24.2 for up or down and 0
            // for unchanged. Offsets above 9999 show '9999+' without the green or red colour tag.
            case RankMovementState.Up:

                iconLeaderboardUpOrDown.sprite = uIGlobalLeaderboard.uiLeaderboard.sprIconLeaderboardUpOrDowns[0];//Up
                iconLeaderboardUpOrDown.rectTransform.DOAnchorPos3DY(24.2f, 0);//Up
                txtOffsetLeaderboard.SetText(fakeUserData.offset > 9999 ? "9999+" : $"<color=#82B441>{fakeUserData.offset}</color>");//Green

                break;
            case RankMovementState.Down:

                iconLeaderboardUpOrDown.sprite = uIGlobalLeaderboard.uiLeaderboard.sprIconLeaderboardUpOrDowns[1];//Down
                iconLeaderboardUpOrDown.rectTransform.DOAnchorPos3DY(24.2f, 0);//Down
                txtOffsetLeaderboard.SetText(fakeUserData.offset > 9999 ? "9999+" : $"<color=#CC461F>{fakeUserData.offset}</color>");//Red

                break;
            case RankMovementState.Unchanged:

                iconLeaderboardUpOrDown.sprite = uIGlobalLeaderboard.uiLeaderboard.sprIconLeaderboardUpOrDowns[2];//Unchanged
                iconLeaderboardUpOrDown.rectTransform.DOAnchorPos3DY(0, 0);//Unchanged
                txtOffsetLeaderboard.SetText(string.Empty);//Unchanged

                break;
            default:
                break;
        }
    }

    public void OpenProfiler()
    {
        ZUIManager.Instance.OpenPopup("UI-Profiler");

        // Reads the popup opened just above, relying on OpenPopup having made it the current
        // active popup before it returns.
        UIProfiler uiProfiler = ZUIManager.Instance.CurActivePopup.GetComponent<UIProfiler>();

        // The player's own row only sets isProfilePlayer. Other rows also pass their entry before
        // UpdateUIProfiler draws it.
        if (fakeUserData.isUser)
        {
            uiProfiler.isProfilePlayer = true;

            uiProfiler.UpdateUIProfiler();
        }
        else
        {
            uiProfiler.isProfilePlayer = false;

            uiProfiler.fakeUserData = fakeUserData;

            uiProfiler.UpdateUIProfiler();
        }
    }
}
