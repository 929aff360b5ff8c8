using System.Collections.Generic;

/// <summary>
/// One row of a league: a simulated pilot or, with isUser set, the player. leaderboardRank is
/// 1-based; offset is how many places the row moved, in the direction rankState gives.
/// </summary>
public class FakeUserLeaderboardInfo
{
    public string name;
    public int leaderboardRank;
    public int avatarIndex;
    public int pilotRank;
    public int score;
    public int code;
    public bool isUser;
    public RankMovementState rankState;
    public int offset;

    /// <summary>
    /// The aircraft kind in each of the four slots; a negative value is an empty slot.
    /// </summary>
    public int[] aircraftInSlots;

    /// <summary>
    /// The medals won in the bombarding, protection and event leagues, in that order.
    /// </summary>
    public List<AchievementInfo> lstAchievenmentInfo;
}
