/*
 * Message for CS_LEAGUE_SCORE carrying the account code, a leaderboard type as an int, and a
 * score.
 */
namespace LanleFen
{
    public class CSUpdateLeagueScore : CSMessage
    {
        public int code;
        public int type;
        public int score;

        public CSUpdateLeagueScore(LeaderboardType type, int score)
        {
            // The code is read at construction, so it reflects AccountManager at that moment, not
            // at send time.
            code = AccountManager.Instance.Code;
            this.type = (int) type;
            this.score = score;
        }

        public override string GetEvent()
        {
            return ExtEvents.CS_LEAGUE_SCORE;
        }
    }
}
