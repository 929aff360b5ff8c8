/// <summary>
/// The medals a pilot has won in one league over past weeks.
/// </summary>
public class AchievementInfo
{
    public int numberOfGoldAchievement;
    public int numberOfSilverAchievement;
    public int numberOfBronzeAchievement;
}
