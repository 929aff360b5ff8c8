/*
 * Binds one row of the player's own league list to a FakeUserLeaderboardInfo entry and can open
 * that entry's profile. Init keeps the owning UIScrollViewLBYourLeague. SetItemData pulls the
 * entry at mItemDataIndex from that view's dataFakeUsers and draws it with sprites from its
 * uiLeaderboard and from ResourceChapter. The bound entry stays in fakeUserData, which
 * OpenProfiler hands to the profile popup, so Init must come before SetItemData.
 */
using DG.Tweening;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <c>ItemLBYourLeague</c>
/// Class responsible for the leaderboard item of the player's league
/// </summary>
public class ItemLBYourLeague : ScrollLoopItem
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

    UIScrollViewLBYourLeague uIGlobalLeaderboard;

    FakeUserLeaderboardInfo fakeUserData;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);

        // With any manager other than UIScrollViewLBYourLeague, the 'as' cast leaves this field
        // null.
        uIGlobalLeaderboard = input as UIScrollViewLBYourLeague;
    }

    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);

        fakeUserData = uIGlobalLeaderboard.dataFakeUsers[mItemDataIndex];

        // Medal sprites cover ranks 1 to 3 at index rank minus one, so rank 3 uses sprIconSTTs[2].
        // Rank 4 and above show the number as text.
        if (fakeUserData.leaderboardRank < 4)
        {
            txtSTT.gameObject.SetActive(false);

            iconSTT.gameObject.SetActive(true);
            iconSTT.sprite = uIGlobalLeaderboard.uiLeaderboard.sprIconSTTs[fakeUserData.leaderboardRank - 1];

            iconSTT.SetNativeSize();
            // SetNativeSize resets the rect to the sprite's pixel size before the threefold scale,
            // so rebinding the same item never grows it further.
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
        // The avatar and pilot-rank icons are likewise reset to native size and then enlarged by
        // half.
        iconAvatar.rectTransform.sizeDelta *= 1.5f;

        iconRankPilot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[fakeUserData.pilotRank];
        iconRankPilot.SetNativeSize();
        iconRankPilot.rectTransform.sizeDelta *= 1.5f;

        txtNamePilot.text = fakeUserData.name;

        // The display caps at 99999, so a score of 100000 prints '99999+'.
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
            // Up and Down lift the arrow to Y 24.2 through a zero-duration DOTween call and colour
            // the offset green or red. Offsets over 9999 print '9999+' uncoloured. Unchanged
            // resets Y to 0 and clears the text.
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

        // Assumes the popup just opened by name is now ZUIManager's current active popup.
        UIProfiler uiProfiler = ZUIManager.Instance.CurActivePopup.GetComponent<UIProfiler>();

        // Only rows of other users pass their entry. The player's own row just sets the flag
        // before the profile redraws.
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
