using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LanleFen;
using MoreMountains.Tools;

/// <summary>
/// The player's side of the weekly leagues (bombarding, protection and the event). Each league keeps
/// the player's score for the current week: runs and event bells add to it, and it starts again
/// from zero in a new Monday-to-Sunday week. The leagues are local: the pilots of the
/// LeaderboardFakeUserData sheet, whose scores grow through the week along the LeaderboardFakeSystem
/// curves, with the player placed among them by the week's score. At the end of a week the top three
/// of a league win a medal and gems. Replies are raised on a later frame, as a server's would be.
/// While the game server is connected, the leagues are asked of it instead and its SC replies come
/// back through ConvertTopLeague, ConvertYourLeague and ClaimReward.
/// </summary>
public class FakeLeaderboardHandler : Singleton<FakeLeaderboardHandler>
{
    private static readonly int[] RewardGems = { 100, 75, 50 };

    private Dictionary<LeaderboardKind, UserLeaderboardScore> userScores = new Dictionary<LeaderboardKind, UserLeaderboardScore>();

    public LeaderboardKind currentTopLeaderboard;
    public LeaderboardKind currentYourLeaderboard;

    public Action<LeaderboardKind, int, List<FakeUserLeaderboardInfo>> OnGotTopLeague = (kind, myRank, list) => { };
    public Action<LeaderboardKind> OnGetTopLeagueFail = kind => { };
    public Action<LeaderboardKind, List<FakeUserLeaderboardInfo>> OnGotYourLeague = (kind, list) => { };
    public Action<LeaderboardKind> OnGetYourLeagueFail = kind => { };
    public Action<List<Tuple<LeaderboardKind, LeaderboardMedal>>> OnHasReward = list => { };

    public AchievementInfo BombardingAchievement { get { return LoadAchievement(LeaderboardKind.Bombarding); } }
    public AchievementInfo ProtectAchievement { get { return LoadAchievement(LeaderboardKind.Protect); } }
    public AchievementInfo EventAchievement { get { return LoadAchievement(LeaderboardKind.Event); } }

    public UserLeaderboardScore GetUserLeaderboardScore(LeaderboardKind kind)
    {
        return LoadUserScore(kind);
    }

    /// <summary>
    /// The end of the current week: next Monday at midnight.
    /// </summary>
    public DateTime GetEndDate()
    {
        return WeekStart(DateTime1945.Now).AddDays(7);
    }

    /// <summary>
    /// The best pilots of all leagues, all on the steepest curve, with the player's place among them.
    /// </summary>
    public void OpenTopLeague(LeaderboardKind kind)
    {
        currentTopLeaderboard = kind;
        if (LanleFenClient.IsConnected)
        {
            LanleFenClient.Instance.Send(new CSTopLeague(ToType(kind)));
            return;
        }
        List<FakeUserLeaderboardInfo> league = BuildLeague(kind, DateTime1945.Now, LoadUserScore(kind), true);
        if (league == null)
        {
            Raise(() => OnGetTopLeagueFail(kind));
            return;
        }
        int myRank = league.First(x => x.isUser).leaderboardRank;
        Raise(() => OnGotTopLeague(kind, myRank, league));
    }

    public void OpenYourLeague(LeaderboardKind kind)
    {
        currentYourLeaderboard = kind;
        if (LanleFenClient.IsConnected)
        {
            LanleFenClient.Instance.Send(new CSYourLeague(ToType(kind)));
            return;
        }
        UserLeaderboardScore userScore = LoadUserScore(kind);
        List<FakeUserLeaderboardInfo> league = BuildLeague(kind, DateTime1945.Now, userScore, false);
        if (league == null)
        {
            Raise(() => OnGetYourLeagueFail(kind));
            return;
        }
        // The player's movement is counted from the place shown at the last opening this week.
        FakeUserLeaderboardInfo user = league.First(x => x.isUser);
        SetMovement(user, userScore.lastRank);
        userScore.lastRank = user.leaderboardRank;
        SaveLoadHandler.Save("LeaderboardUserScore_" + kind, userScore);
        Raise(() => OnGotYourLeague(kind, league));
    }

    /// <summary>
    /// Settles the leagues of an earlier week that have not been settled: a place in the top three
    /// gives a medal and gems. The medals won are raised through OnHasReward.
    /// </summary>
    public void CheckYourLeagueReward()
    {
        if (LanleFenClient.IsConnected)
        {
            LanleFenClient.Instance.Send(new CSCheckYourLeagueReward());
            return;
        }
        var rewards = new List<Tuple<LeaderboardKind, LeaderboardMedal>>();
        foreach (LeaderboardKind kind in new[] { LeaderboardKind.Bombarding, LeaderboardKind.Protect, LeaderboardKind.Event })
        {
            string key = "LeaderboardLastWeekScore_" + kind;
            LoadUserScore(kind);
            if (!SaveLoadHandler.Exist(key))
            {
                continue;
            }
            UserLeaderboardScore lastWeek = SaveLoadHandler.Load<UserLeaderboardScore>(key);
            // A settled week is kept with no score, so it pays only once.
            SaveLoadHandler.Save(key, new UserLeaderboardScore());
            List<FakeUserLeaderboardInfo> league = BuildLeague(kind, WeekStart(lastWeek.weekDate).AddDays(6), lastWeek, false);
            int rank = league == null || lastWeek.score <= 0 ? 0 : league.First(x => x.isUser).leaderboardRank;
            if (rank >= 1 && rank <= 3)
            {
                rewards.Add(GiveMedal(kind, (LeaderboardMedal)(rank - 1), RewardGems[rank - 1]));
            }
        }
        Raise(() => OnHasReward(rewards));
    }

    /// <summary>
    /// The server's league results: each row of the top three gives its medal and gems.
    /// </summary>
    public void ClaimReward(List<LeagueReward> listReward)
    {
        var rewards = new List<Tuple<LeaderboardKind, LeaderboardMedal>>();
        foreach (LeagueReward reward in listReward)
        {
            if (reward.rank >= 1 && reward.rank <= 3)
            {
                rewards.Add(GiveMedal(ToKind((LeaderboardType)reward.type), (LeaderboardMedal)(reward.rank - 1), reward.gem));
            }
        }
        // The server keeps the results until told they were received.
        if (listReward.Count > 0 && LanleFenClient.IsConnected)
        {
            LanleFenClient.Instance.Send(new CSCheckYourLeagueReward(true));
        }
        Raise(() => OnHasReward(rewards));
    }

    public void ConvertTopLeague(LeaderboardType type, int myRank, List<LeaderData> data)
    {
        LeaderboardKind kind = ToKind(type);
        List<FakeUserLeaderboardInfo> league = Convert(data);
        Raise(() => OnGotTopLeague(kind, myRank, league));
    }

    public void ConvertYourLeague(LeaderboardType type, List<LeaderData> data)
    {
        LeaderboardKind kind = ToKind(type);
        List<FakeUserLeaderboardInfo> league = Convert(data);
        Raise(() => OnGotYourLeague(kind, league));
    }

    private List<FakeUserLeaderboardInfo> Convert(List<LeaderData> data)
    {
        var league = new List<FakeUserLeaderboardInfo>();
        foreach (LeaderData row in data)
        {
            var info = new FakeUserLeaderboardInfo
            {
                name = row.name,
                leaderboardRank = row.rank,
                avatarIndex = row.idAvatar,
                pilotRank = row.pilotRank,
                score = row.score,
                code = row.code,
                isUser = row.code == AccountManager.Instance.Code,
                rankState = row.rankChange > 0 ? RankMovementState.Up : row.rankChange < 0 ? RankMovementState.Down : RankMovementState.Unchanged,
                offset = Math.Abs(row.rankChange),
                aircraftInSlots = new[] { -1, -1, -1, -1 },
                lstAchievenmentInfo = new List<AchievementInfo> { new AchievementInfo(), new AchievementInfo(), new AchievementInfo() }
            };
            for (int i = 0; row.slots != null && i < row.slots.Count && i < 4; i++)
            {
                info.aircraftInSlots[i] = row.slots[i].isUnlocked ? row.slots[i].aircraftHoldingByInt : -1;
            }
            if (row.achievement != null)
            {
                info.lstAchievenmentInfo = new List<AchievementInfo> { ToAchievement(row.achievement.bombardingAchieve), ToAchievement(row.achievement.protectAchieve), ToAchievement(row.achievement.eventAchieve) };
            }
            league.Add(info);
        }
        return league;
    }

    private static AchievementInfo ToAchievement(AchievementInfoServer server)
    {
        var info = new AchievementInfo();
        if (server != null)
        {
            info.numberOfGoldAchievement = server.gold;
            info.numberOfSilverAchievement = server.silver;
            info.numberOfBronzeAchievement = server.bronze;
        }
        return info;
    }

    private static LeaderboardType ToType(LeaderboardKind kind)
    {
        return (LeaderboardType)Enum.Parse(typeof(LeaderboardType), kind.ToString());
    }

    private static LeaderboardKind ToKind(LeaderboardType type)
    {
        return (LeaderboardKind)Enum.Parse(typeof(LeaderboardKind), type.ToString());
    }

    private Tuple<LeaderboardKind, LeaderboardMedal> GiveMedal(LeaderboardKind kind, LeaderboardMedal medal, int gem)
    {
        AchievementInfo achievement = LoadAchievement(kind);
        if (medal == LeaderboardMedal.Gold)
        {
            achievement.numberOfGoldAchievement++;
        }
        else if (medal == LeaderboardMedal.Silver)
        {
            achievement.numberOfSilverAchievement++;
        }
        else
        {
            achievement.numberOfBronzeAchievement++;
        }
        SaveLoadHandler.Save("LeaderboardAchievement_" + kind, achievement);
        Singleton<GameUnitWrapper>.Instance.AddGem(gem);
        return new Tuple<LeaderboardKind, LeaderboardMedal>(kind, medal);
    }

    private AchievementInfo LoadAchievement(LeaderboardKind kind)
    {
        return SaveLoadHandler.Exist("LeaderboardAchievement_" + kind) ? SaveLoadHandler.Load<AchievementInfo>("LeaderboardAchievement_" + kind) : new AchievementInfo();
    }

    /// <summary>
    /// The league of the week holding date, as it stands on that day: every pilot of the sheet with
    /// the score its curve gives on that weekday, and the player; sorted by score, the player first
    /// among equals. Null when the sheets hold no league for this kind.
    /// </summary>
    private List<FakeUserLeaderboardInfo> BuildLeague(LeaderboardKind kind, DateTime date, UserLeaderboardScore userScore, bool top)
    {
        LeaderboardFakeSystemSheet system;
        if (!LeaderboardFakeSystemSheet.GetDictionary().TryGetValue((int)kind, out system) || LeaderboardFakeDataSheet.GetDictionary().Count == 0)
        {
            return null;
        }
        int day = ((int)date.DayOfWeek + 6) % 7;
        int userPilotRank = Singleton<UserInfoHandler>.Instance.UserInfo.pilotRank;
        var league = new List<FakeUserLeaderboardInfo>();
        var today = new Dictionary<FakeUserLeaderboardInfo, int>();
        var yesterday = new Dictionary<FakeUserLeaderboardInfo, int>();
        foreach (LeaderboardFakeUserDataSheet pilot in LeaderboardFakeUserDataSheet.GetDictionary().Values)
        {
            // Each pilot draws the same values all week, and new ones the next week.
            var random = new Random(WeekStart(date).DayOfYear * 1000 + pilot.No * 10 + (int)kind);
            LeaderboardFakeDataSheet data = LeaderboardFakeDataSheet.Get(pilot.No % LeaderboardFakeDataSheet.GetDictionary().Count);
            int pilotRank = random.Next(data.rankPilotMin, data.rankPilotMax + 1);
            float[] curve = top || pilotRank > userPilotRank ? system.typeHigher : pilotRank == userPilotRank ? system.typeEqual : system.typeLower;
            float strength = 0.5f + (float)random.NextDouble();
            var info = new FakeUserLeaderboardInfo
            {
                name = pilot.name,
                avatarIndex = pilot.No % 4,
                pilotRank = pilotRank,
                score = (int)(system.bonusScore * curve[day] * strength),
                code = -pilot.No,
                aircraftInSlots = new[] { random.Next(0, 3), -1, -1, -1 },
                lstAchievenmentInfo = new List<AchievementInfo> { new AchievementInfo(), new AchievementInfo(), new AchievementInfo() }
            };
            league.Add(info);
            yesterday[info] = day == 0 ? 0 : (int)(system.bonusScore * curve[day - 1] * strength);
        }
        var user = new FakeUserLeaderboardInfo
        {
            name = Singleton<UserInfoHandler>.Instance.UserInfo.name,
            avatarIndex = Singleton<UserInfoHandler>.Instance.UserInfo.idAvatar,
            pilotRank = userPilotRank,
            score = userScore.score,
            code = AccountManager.Instance.Code,
            isUser = true,
            aircraftInSlots = new[] { -1, -1, -1, -1 },
            lstAchievenmentInfo = new List<AchievementInfo> { BombardingAchievement, ProtectAchievement, EventAchievement }
        };
        league.Add(user);
        yesterday[user] = userScore.score;
        foreach (FakeUserLeaderboardInfo info in league)
        {
            today[info] = info.score;
        }
        List<FakeUserLeaderboardInfo> before = Sort(league, yesterday);
        league = Sort(league, today);
        for (int i = 0; i < league.Count; i++)
        {
            league[i].leaderboardRank = i + 1;
            SetMovement(league[i], before.IndexOf(league[i]) + 1);
        }
        return league;
    }

    private static List<FakeUserLeaderboardInfo> Sort(List<FakeUserLeaderboardInfo> league, Dictionary<FakeUserLeaderboardInfo, int> scores)
    {
        return league.OrderByDescending(x => scores[x]).ThenBy(x => x.isUser ? 0 : 1).ToList();
    }

    private static void SetMovement(FakeUserLeaderboardInfo info, int previousRank)
    {
        info.offset = previousRank == 0 ? 0 : Math.Abs(previousRank - info.leaderboardRank);
        info.rankState = info.offset == 0 ? RankMovementState.Unchanged : previousRank > info.leaderboardRank ? RankMovementState.Up : RankMovementState.Down;
    }

    private static DateTime WeekStart(DateTime date)
    {
        return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
    }

    // Replies reach the listeners on a later frame, after the caller has set up its waiting state.
    private void Raise(Action reply)
    {
        StartCoroutine(RaiseLater(reply));
    }

    private IEnumerator RaiseLater(Action reply)
    {
        yield return null;
        reply();
    }

    public void UpdateBombardingUserScore(int score)
    {
        PlusUserScore(LeaderboardKind.Bombarding, score);
    }

    public void UpdateProtectUserScore(int score)
    {
        PlusUserScore(LeaderboardKind.Protect, score);
    }

    public void UpdateEventUserScore(int score)
    {
        PlusUserScore(LeaderboardKind.Event, score);
    }

    private void PlusUserScore(LeaderboardKind kind, int score)
    {
        UserLeaderboardScore userScore = LoadUserScore(kind);
        userScore.score += score;
        SaveLoadHandler.Save("LeaderboardUserScore_" + kind, userScore);
        if (LanleFenClient.IsConnected)
        {
            LanleFenClient.Instance.Send(new CSUpdateLeagueScore(ToType(kind), userScore.score));
        }
    }

    private UserLeaderboardScore LoadUserScore(LeaderboardKind kind)
    {
        UserLeaderboardScore userScore;
        if (!userScores.TryGetValue(kind, out userScore) && SaveLoadHandler.Exist("LeaderboardUserScore_" + kind))
        {
            userScore = SaveLoadHandler.Load<UserLeaderboardScore>("LeaderboardUserScore_" + kind);
        }
        // A score from an earlier week is dropped, so each week's league starts from zero.
        if (userScore == null || !DateTime1945.IsDatesInSameWeek(userScore.weekDate, DateTime1945.Now))
        {
            // The last week played is kept until its league is settled by CheckYourLeagueReward.
            if (userScore != null && userScore.score > 0)
            {
                SaveLoadHandler.Save("LeaderboardLastWeekScore_" + kind, userScore);
                SaveLoadHandler.Save("LeaderboardUserScore_" + kind, new UserLeaderboardScore());
            }
            userScore = new UserLeaderboardScore();
        }
        userScores[kind] = userScore;
        return userScore;
    }

    /// <summary>
    /// The league notice in the menu shows until the leaderboard has been opened this week.
    /// </summary>
    public bool IsShowPopupOpenLeaderboard()
    {
        return !SaveLoadHandler.Exist("LeaderboardOpenedDate") || !DateTime1945.IsDatesInSameWeek(SaveLoadHandler.Load<DateTime>("LeaderboardOpenedDate"), DateTime1945.Now);
    }

    /// <summary>
    /// True on the first opening of the leaderboard in a week; the opening is recorded.
    /// </summary>
    public bool IsFirsTimeOpenThisWeek()
    {
        bool first = IsShowPopupOpenLeaderboard();
        SaveLoadHandler.Save("LeaderboardOpenedDate", DateTime1945.Now);
        return first;
    }

    public class UserLeaderboardScore
    {
        public DateTime weekDate;
        public int score;
        public int lastRank;

        public UserLeaderboardScore()
        {
            weekDate = DateTime1945.Now.Date;
            score = 0;
        }
    }
}
