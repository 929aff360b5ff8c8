/*
 * Exercises the weekly leagues handler through its events and waits on the engine loop, because
 * replies arrive on a later frame rather than within the call. Scores are added, ranked and
 * compared with the player's previous rank. A week that has ended pays its medal once, and the
 * payout survives a restart. Server reply messages are fed straight into their handlers, and a
 * real game server is also started and stepped. The leagues screen is built by hand, wired as its
 * scene would wire it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaguesTests : GameTest
{
    /// <summary>
    /// Stores a score dated seven days before today under the kind's save key, so the next Boot
    /// sees it as last week's result; it must run before Boot to matter.
    /// </summary>
    private static void SaveEarlierWeekScore(LeaderboardKind kind, int score)
    {
        SaveLoadHandler.Save("LeaderboardUserScore_" + kind, new FakeLeaderboardHandler.UserLeaderboardScore { weekDate = DateTime1945.Now.Date.AddDays(-7), score = score });
    }

    [Fact]
    public void ScoresPlaceThePlayerInTheLeagueOnALaterFrame()
    {
        Boot();
        var leagues = FakeLeaderboardHandler.Instance;
        List<FakeUserLeaderboardInfo> got = null;
        // The handler is attached before the request, and the list is captured for the assertions
        // below.
        leagues.OnGotYourLeague += (kind, list) => got = list;

        leagues.UpdateBombardingUserScore(1);
        leagues.OpenYourLeague(LeaderboardKind.Bombarding);
        // Still null right after OpenYourLeague: the league is only delivered once the loop steps.
        Assert.Null(got);
        EngineLoop.StepUntil(() => got != null);
        FakeUserLeaderboardInfo user = got.Single(x => x.isUser);
        Assert.Equal(1, user.score);
        // The player's rank is one plus the number of strictly higher scores, so equal scores
        // never push the player down; with three entries above 1 the rank is 4.
        Assert.Equal(got.Count(x => x.score > 1) + 1, user.leaderboardRank);
        // Ranks run 1..Count in list order, and the next line checks that scores fall in that same
        // order.
        Assert.Equal(Enumerable.Range(1, got.Count), got.Select(x => x.leaderboardRank));
        Assert.Equal(got.Select(x => x.score).OrderByDescending(x => x), got.Select(x => x.score));
        int before = user.leaderboardRank;

        // Updates add to the week's score rather than replace it: 1 + 1000000 gives the 1000001
        // checked below.
        leagues.UpdateBombardingUserScore(1000000);
        got = null;
        leagues.OpenYourLeague(LeaderboardKind.Bombarding);
        EngineLoop.StepUntil(() => got != null);
        user = got.Single(x => x.isUser);
        Assert.Equal(1000001, user.score);
        Assert.Equal(1, user.leaderboardRank);
        Assert.Equal(RankMovementState.Up, user.rankState);
        // Climbing from rank `before` to rank 1 is reported as an offset of before - 1 places,
        // marked Up.
        Assert.Equal(before - 1, user.offset);
        Assert.Equal(1000001, leagues.GetUserLeaderboardScore(LeaderboardKind.Bombarding).score);
    }

    [Fact]
    public void AWeekEndsWithAResetAndTheTopThreeArePaidOnce()
    {
        // Both scores are saved as last week's before Boot, so the handler starts this week from
        // them.
        SaveEarlierWeekScore(LeaderboardKind.Bombarding, 1000000);
        SaveEarlierWeekScore(LeaderboardKind.Protect, 1);
        Boot();
        var leagues = FakeLeaderboardHandler.Instance;
        int gem = GameUnitWrapper.Instance.Gem;
        List<Tuple<LeaderboardKind, LeaderboardMedal>> rewards = null;
        leagues.OnHasReward += list => rewards = list;

        // The new week starts at zero even though last week held a million.
        Assert.Equal(0, leagues.GetUserLeaderboardScore(LeaderboardKind.Bombarding).score);
        // The week ends later than now and no more than seven days ahead.
        Assert.True(leagues.GetEndDate() > DateTime1945.Now && leagues.GetEndDate() <= DateTime1945.Now.AddDays(7));
        leagues.CheckYourLeagueReward();
        EngineLoop.StepUntil(() => rewards != null);
        // Only Bombarding places; the earlier Protect score of 1 earns no medal.
        Assert.Equal(new[] { Tuple.Create(LeaderboardKind.Bombarding, LeaderboardMedal.Gold) }, rewards);
        // A gold medal pays 100 gems and adds one to the Bombarding gold count.
        Assert.Equal(gem + 100, GameUnitWrapper.Instance.Gem);
        Assert.Equal(1, leagues.BombardingAchievement.numberOfGoldAchievement);

        // After a restart the same check finds nothing and the gems stay put, so the payout is
        // remembered in saved state.
        Restart();
        Boot();
        // The instance is fetched again after the restart, and the handler is attached to it anew.
        leagues = FakeLeaderboardHandler.Instance;
        rewards = null;
        leagues.OnHasReward += list => rewards = list;
        leagues.CheckYourLeagueReward();
        EngineLoop.StepUntil(() => rewards != null);
        Assert.Empty(rewards);
        Assert.Equal(gem + 100, GameUnitWrapper.Instance.Gem);
    }

    [Fact]
    public void ServerRepliesMapTheLeagueByName()
    {
        Boot();
        var leagues = FakeLeaderboardHandler.Instance;
        List<Tuple<LeaderboardKind, LeaderboardMedal>> rewards = null;
        LeaderboardKind? topKind = null;
        List<FakeUserLeaderboardInfo> top = null;
        leagues.OnHasReward += list => rewards = list;
        leagues.OnGotTopLeague += (kind, myRank, list) => { topKind = kind; top = list; };

        // Replies are built and handed to OnData directly, as if they came off the wire; the
        // numeric type is mapped to the league kind of the same name.
        new LanleFen.SCCheckYourLeagueReward { personalLeagueResult = new List<LeagueReward>
        {
            new LeagueReward { type = (int)LeaderboardType.Protect, rank = 2, gem = 75 },
            new LeagueReward { type = (int)LeaderboardType.Event, rank = 7, gem = 0 }
        } }.OnData();
        // The entry whose code equals the account's own code is the one flagged as the player.
        new LanleFen.SCTopLeague { type = (int)LeaderboardType.Bombarding, myRank = 1, data = new List<LeaderData>
        {
            new LeaderData { code = AccountManager.Instance.Code, name = "me", rank = 1, score = 50, rankChange = -2 }
        } }.OnData();
        EngineLoop.StepUntil(() => rewards != null && top != null);
        // Rank 2 in Protect becomes Silver and adds to its silver count; the Event entry with rank
        // 7 and no gems yields no reward.
        Assert.Equal(new[] { Tuple.Create(LeaderboardKind.Protect, LeaderboardMedal.Silver) }, rewards);
        Assert.Equal(1, leagues.ProtectAchievement.numberOfSilverAchievement);
        Assert.Equal(LeaderboardKind.Bombarding, topKind);
        Assert.True(top[0].isUser);
        // A rankChange of -2 is read as a drop of two places: state Down, offset 2.
        Assert.Equal(RankMovementState.Down, top[0].rankState);
        Assert.Equal(2, top[0].offset);
    }

    [Fact]
    public void LeaguesRoundTripThroughTheGameServer()
    {
        GameServer.Server server = StartServer();
        try
        {
            Boot();
            var leagues = FakeLeaderboardHandler.Instance;
            // Requests are only sent once the client reports a connection.
            StepUntilReply(() => LanleFen.LanleFenClient.IsConnected);
            List<FakeUserLeaderboardInfo> got = null;
            List<Tuple<LeaderboardKind, LeaderboardMedal>> rewards = null;
            leagues.OnGotYourLeague += (kind, list) => got = list;
            leagues.OnHasReward += list => rewards = list;
            int gem = GameUnitWrapper.Instance.Gem;

            leagues.UpdateProtectUserScore(120);
            leagues.OpenYourLeague(LeaderboardKind.Protect);
            StepUntilReply(() => got != null);
            // A single 120-point update on a fresh account tops the league at rank 1.
            Assert.Equal(120, got.Single(x => x.isUser).score);
            Assert.Equal(1, got.Single(x => x.isUser).leaderboardRank);

            // Nothing is paid before the week's Monday; a week later it has passed.
            server.Tick(DateTime.Now);
            leagues.CheckYourLeagueReward();
            StepUntilReply(() => rewards != null);
            Assert.Empty(rewards);
            rewards = null;
            server.Tick(DateTime.Now.AddDays(7));
            leagues.CheckYourLeagueReward();
            StepUntilReply(() => rewards != null);
            Assert.Equal(new[] { Tuple.Create(LeaderboardKind.Protect, LeaderboardMedal.Gold) }, rewards);
            Assert.Equal(gem + 100, GameUnitWrapper.Instance.Gem);

            rewards = null;
            // A third check after the payout comes back empty: a week's medal is paid once.
            leagues.CheckYourLeagueReward();
            StepUntilReply(() => rewards != null);
            Assert.Empty(rewards);
        }
        finally
        {
            // Stopped in finally so a failed assertion doesn't leave the server running.
            server.Stop();
        }
    }

    // A rect under the row; the engine stand-in's RectTransform keeps its own parent.
    private static RectTransform Rect(Transform row)
    {
        RectTransform rect = Widget<Image>("Image", row).rectTransform;
        rect.SetParent(row);
        return rect;
    }

    // The leagues screen as its scene holds it: one row per league kind, under the row's button.
    private static UILeaderboard LeaguesScreen()
    {
        // The object stays inactive while its fields are filled, so the screen's activation logic
        // runs only at the end with every row in place.
        var go = new GameObject("UI-Leaderboard", typeof(RectTransform));
        go.SetActive(false);
        var screen = go.AddComponent<UILeaderboard>();
        // Rows are indexed by (int)LeaderboardKind further down, so five rows leave room for each
        // kind used.
        screen.statisLeaderboardUsers = new UILeaderboard.StatisLeaderboardUser[5];
        for (int i = 0; i < 5; i++)
        {
            Transform row = Widget<Button>("Button", go.transform).transform;
            screen.statisLeaderboardUsers[i] = new UILeaderboard.StatisLeaderboardUser
            {
                groupInfoLeaderboard = Rect(row),
                imgIconTop3 = Widget<Image>("Image", row),
                txtCurrentRank = Widget<TMPro.TextMeshProUGUI>("TextMeshProUGUI", row),
                imgIconUpOrDownRank = Widget<Image>("Image", row),
                txtOffsetLB = Widget<TMPro.TextMeshProUGUI>("TextMeshProUGUI", row),
                objectLoadingData = Rect(row)
            };
        }
        // No prize labels and empty sprite slots: only the per-kind rows matter to these checks.
        screen.txtAmountPrizes = new TMPro.TextMeshProUGUI[0];
        screen.sprIconSTTs = new Sprite[3];
        screen.sprIconLeaderboardUpOrDowns = new Sprite[3];
        go.SetActive(true);
        return screen;
    }

    [Fact]
    public void TheLeaguesScreenWhileConnectedShowsThePlayersOwnRowUnderItsSnapshotName()
    {
        GameServer.Server server = StartServer();
        try
        {
            Boot();
            // A nonzero account code means the login reply has arrived.
            StepUntilReply(() => AccountManager.Instance.Code != 0);
            // As the profile screen renames the pilot: the snapshot goes to the server.
            UserInfoHandler.Instance.UserInfo.ChangeAvatar(3);
            UserInfoHandler.Instance.UserInfo.ChangeUserName("Ace");
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
            // The newest pending change is tracked by its sequence key; the wait below ends when
            // the server has acknowledged it and the key is removed.
            int sequence = AccountManager.Instance.DictWhatChanged.Keys.Max();
            StepUntilReply(() => !AccountManager.Instance.DictWhatChanged.ContainsKey(sequence));
            List<FakeUserLeaderboardInfo> got = null;
            // Only the Protect league is kept; replies for other kinds leave the captured list as
            // it was.
            FakeLeaderboardHandler.Instance.OnGotYourLeague += (kind, list) => got = kind == LeaderboardKind.Protect ? list : got;

            UILeaderboard screen = LeaguesScreen();
            UILeaderboard.StatisLeaderboardUser protect = screen.statisLeaderboardUsers[(int)LeaderboardKind.Protect];
            // The row's loading object hides once its league has been received and drawn.
            StepUntilReply(() => !protect.objectLoadingData.gameObject.activeSelf);
            Assert.True(protect.imgIconTop3.gameObject.activeSelf);
            FakeUserLeaderboardInfo user = got.Single(x => x.isUser);
            // With no score this week the player's own row still appears, carrying the renamed
            // name and avatar from the uploaded snapshot.
            Assert.Equal(0, user.score);
            Assert.Equal("Ace", user.name);
            Assert.Equal(3, user.avatarIndex);
        }
        finally
        {
            server.Stop();
        }
    }
}
