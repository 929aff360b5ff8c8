using System;
using System.Collections.Generic;
using MoreMountains.Tools;

/// <summary>
/// The player's side of the weekly leagues (bombarding, protection and the event). Each league keeps
/// the player's score for the current week: runs and event bells add to it, and it starts again
/// from zero in a new Monday-to-Sunday week.
/// </summary>
public class FakeLeaderboardHandler : Singleton<FakeLeaderboardHandler>
{
    private Dictionary<LeaderboardKind, UserLeaderboardScore> userScores = new Dictionary<LeaderboardKind, UserLeaderboardScore>();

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

        public UserLeaderboardScore()
        {
            weekDate = DateTime1945.Now.Date;
            score = 0;
        }
    }
}
