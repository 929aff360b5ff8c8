/// <summary>
/// Event name strings for league messages. CS_ names are returned by request classes' GetEvent, SC_
/// names by response classes, and every SC_ value ends in _rsp.
/// </summary>
public class ExtEvents
{
    /// <summary>
    /// The value sent for top league is cs_leaderboard, which does not match the constant's name.
    /// </summary>
    public const string CS_TOP_LEAGUE = "cs_leaderboard";
    public const string SC_TOP_LEAGUE = "sc_leaderboard_rsp";
    
    public const string CS_YOUR_LEAGUE = "cs_your_league";
    public const string SC_YOUR_LEAGUE = "sc_your_league_rsp";
    
    public const string CS_CHECK_YOUR_LEAGUE_REWARD = "cs_check_reward";
    public const string SC_CHECK_YOUR_LEAGUE_REWARD = "sc_check_reward_rsp";
    
    
    public const string CS_LEAGUE_SCORE = "cs_league_score";
    public const string SC_LEAGUE_SCORE = "sc_league_score_rsp";

}
